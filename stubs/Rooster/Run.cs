// Stand-in for the Rooster library's helpers: Run (delayed calls), PoolUtils (object pools),
// RoosterRayCast (rays from a box's side) and StringUtils.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Rooster
{
    public class Run
    {
        /// <summary>The call after that many seconds of scaled time, also across scene loads.</summary>
        public static void After(float seconds, Action action)
        {
            Engine.Schedule(seconds, action);
        }

        public static void After(float seconds, int id, Action<int> action)
        {
            Engine.Schedule(seconds, () => action(id));
        }
    }

    public class PoolUtils
    {
        static readonly Dictionary<string, Func<GameObject>> makers = new Dictionary<string, Func<GameObject>>();
        static readonly Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

        /// <summary>Host: registers the maker of a pool's prefab.</summary>
        public static void Register(string pool, Func<GameObject> maker)
        {
            makers[pool] = maker;
            pools[pool] = new List<GameObject>();
        }

        /// <summary>An active instance from the named pool: a despawned one reused, else a new one.</summary>
        public static T Spawn<T>(string pool, Vector3 position, Quaternion rotation)
        {
            var list = pools[pool];
            list.RemoveAll(g => g == null);
            var go = list.Find(g => !g.activeSelf);
            if (go == null)
            {
                go = makers[pool]();
                list.Add(go);
            }
            go.transform.position = position;
            go.SetActive(true);
            return go.GetComponent<T>();
        }

        public static void Despawn(Transform instance)
        {
            instance.gameObject.SetActive(false);
        }

        public static void Despawn(Transform instance, float seconds)
        {
            Engine.Schedule(seconds, () =>
            {
                if (instance)
                    Despawn(instance);
            });
        }
    }

    public enum RayDirection
    {
        Left,
        Right,
        Down
    }

    public class RoosterRayCast
    {
        public static void RayCastCollider(BoxCollider2D box, int index, int count, RayDirection direction, float length, LayerMask mask, Color color, Action<Collider2D> callback, bool draw = false)
        {
            RayCastCollider(box, index, count, direction, length, mask, 0, color, callback, draw);
        }

        /// <summary>
        /// Ray index of count, spread evenly along the box's side that faces the direction (Left, Right:
        /// bottom to top; Down: left to right), kept inset from the corners, cast length beyond the side.
        /// The callback gets the nearest collider hit, or null. Color and draw only matter in the editor.
        /// </summary>
        public static void RayCastCollider(BoxCollider2D box, int index, int count, RayDirection direction, float length, LayerMask mask, float inset, Color color, Action<Collider2D> callback, bool draw = false)
        {
            box.Box(out var min, out var max);
            float t = count > 1 ? (float)index / (count - 1) : 0.5f;
            Vector2 origin, dir;
            if (direction == RayDirection.Down)
            {
                origin = new Vector2(min.x + inset + (max.x - min.x - 2 * inset) * t, min.y);
                dir = Vector2.down;
            }
            else
            {
                float y = min.y + inset + (max.y - min.y - 2 * inset) * t;
                origin = direction == RayDirection.Left ? new Vector2(min.x, y) : new Vector2(max.x, y);
                dir = direction == RayDirection.Left ? Vector2.left : Vector2.right;
            }
            callback(Physics2D.Raycast(origin, dir, length, mask).collider);
        }
    }

    public class StringUtils
    {
        /// <summary>"m:ss": 200 gives "3:20".</summary>
        public static string ConvertSecondToTimer(int seconds)
        {
            return seconds / 60 + ":" + (seconds % 60).ToString("00");
        }
    }
}
