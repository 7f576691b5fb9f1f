// Stand-in for DOTween (DG.Tweening): moves and paths on a Transform, advanced on scaled time each
// frame by a hidden runner object. A path is straight legs through its points.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Linear,
        InOutSine
    }

    public enum LoopType
    {
        Yoyo
    }

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Ignore
    }

    public class Tweener
    {
        public float timeScale = 1;

        internal Transform target;
        internal bool alive = true;
        readonly float duration;
        readonly System.Func<Vector3, Vector3[]> legs;
        readonly System.Action<Vector3> apply;
        readonly bool local;
        Vector3[] points;
        float elapsed;
        int loops = 1, pass;
        bool relative, paused;
        /// <summary>
        /// When unset, the ease is Linear here, whereas DOTween's own default ease is OutQuad. So
        /// tweens that never call SetEase move at an even speed only in this stub.
        /// </summary>
        Ease ease;
        TweenCallback onComplete, onStepComplete;

        // legs: the points from the start to the end, given the start; apply: sets what the tween moves.
        internal Tweener(Transform target, float duration, bool local, System.Func<Vector3, Vector3[]> legs, System.Action<Vector3> apply)
        {
            this.target = target;
            this.duration = duration;
            this.local = local;
            this.legs = legs;
            this.apply = apply;
            TweenRunner.Add(this);
        }

        internal bool relativePoints => relative;

        /// <summary>
        /// Only DOPath reads this flag here. DOMoveX, DOMoveY and DOLocalMoveY always end at the
        /// given value, where DOTween would treat it as an offset from the start.
        /// </summary>
        public Tweener SetRelative()
        {
            relative = true;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        /// <summary>Yoyo plays back and forth; -1 loops for ever.</summary>
        public Tweener SetLoops(int loops, LoopType loopType)
        {
            this.loops = loops;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        public Tweener OnStepComplete(TweenCallback action)
        {
            onStepComplete = action;
            return this;
        }

        public void Kill()
        {
            alive = false;
        }

        public void Pause()
        {
            paused = true;
        }

        internal void Update(float deltaTime)
        {
            if (paused)
                return;
            if (points == null)
                points = legs(local ? target.localPosition : target.position);
            elapsed += deltaTime * timeScale;
            while (alive && elapsed >= duration)
            {
                elapsed -= duration;
                Apply(pass % 2 == 0 ? 1 : 0);
                pass++;
                onStepComplete?.Invoke();
                if (loops >= 0 && pass >= System.Math.Max(loops, 1))
                {
                    alive = false;
                    onComplete?.Invoke();
                }
                if (duration <= 0)
                    break;
            }
            if (alive)
                Apply(pass % 2 == 0 ? elapsed / duration : 1 - elapsed / duration);
        }

        void Apply(float t)
        {
            if (ease == Ease.InOutSine)
                t = -((float)System.Math.Cos(System.Math.PI * t) - 1) / 2;
            float total = 0;
            for (int i = 1; i < points.Length; i++)
                total += Length(points[i] - points[i - 1]);
            float at = t * total;
            for (int i = 1; i < points.Length; i++)
            {
                float leg = Length(points[i] - points[i - 1]);
                if (at <= leg || i == points.Length - 1)
                {
                    apply(Vector3.Lerp(points[i - 1], points[i], leg == 0 ? 1 : at / leg));
                    return;
                }
                at -= leg;
            }
        }

        static float Length(Vector3 v)
        {
            return (float)System.Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMoveX(this Transform target, float to, float duration)
        {
            return new Tweener(target, duration, false, s => new[] { s, new Vector3(to, s.y, s.z) }, p =>
            {
                var v = target.position;
                v.x = p.x;
                target.position = v;
            });
        }

        public static Tweener DOMoveY(this Transform target, float to, float duration)
        {
            return new Tweener(target, duration, false, s => new[] { s, new Vector3(s.x, to, s.z) }, p =>
            {
                var v = target.position;
                v.y = p.y;
                target.position = v;
            });
        }

        public static Tweener DOLocalMoveY(this Transform target, float to, float duration)
        {
            return new Tweener(target, duration, true, s => new[] { s, new Vector3(s.x, to, s.z) }, p =>
            {
                var v = target.localPosition;
                v.y = p.y;
                target.localPosition = v;
            });
        }

        /// <summary>Through the points from the current position; with SetRelative they are offsets from it.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Ignore, int resolution = 10, Color? gizmoColor = null)
        {
            Tweener tween = null;
            // The path type is ignored: CatmullRom gives the same straight legs as Linear here,
            // where DOTween would curve through the points.
            tween = new Tweener(target, duration, false, s => new[] { s }.Concat(path.Select(p => tween.relativePoints ? s + p : p)).ToArray(), p => target.position = p);
            return tween;
        }
    }

    // The hidden runner object that advances the tweens each frame.
    class TweenRunner : MonoBehaviour
    {
        static TweenRunner runner;
        readonly List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            if (runner == null)
            {
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                runner = go.AddComponent<TweenRunner>();
            }
            runner.tweens.Add(tween);
        }

        void Update()
        {
            foreach (var tween in tweens.ToList())
            {
                if (tween.alive && tween.target)
                    tween.Update(Time.deltaTime);
            }
            tweens.RemoveAll(t => !t.alive || !t.target);
        }
    }
}
