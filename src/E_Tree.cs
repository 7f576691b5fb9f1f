using DG.Tweening;
using Holoville.HOTween.Path;
using Rooster;
using UnityEngine;

/// <summary>
/// Enemy that moves back and forth along its HOPath points after a random delay of 0 to 2 s, and
/// that E_TreeParent can pause and resume.
/// </summary>
public class E_Tree : BaseEnemy,IBaseEnemy
{
    public float timeStart;
    HOPath path;
    Tweener tween;
    public LayerMask treeMask;

    void Start()
    {
        path = GetComponent<HOPath>();
        timeStart = Random.Range(0f, 2f);
        Run.After(timeStart, () =>
        {
            // Duration is random between speed and speed+0.5; the path is relative to the start
            // position and loops back and forth without end.
            tween = trans.DOPath(path.Points, Random.Range(speed, speed + 0.5f), PathType.Linear, PathMode.Ignore, 10)
                .SetRelative().SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo).OnStepComplete(() =>
                {
                });
        });
    }

    /// <summary>
    /// The null check covers calls before the delayed tween exists; timeScale 0 freezes the tween
    /// in place.
    /// </summary>
    public void Pause()
    {
        if (tween != null)
        {
            tween.timeScale = 0;
        }
    }

    public void Play()
    {
        if (tween != null)
        {
            tween.timeScale = 1;
        }
    }

    public void Move()
    {
    }

    public void Death()
    {
    }

    public void Death1()
    {
        if (!isDeath)
        {
            isDeath = true;
            DeathScore();
            Destroy(gameObject);
        }
    }

    public void Death2()
    {
    }
}
