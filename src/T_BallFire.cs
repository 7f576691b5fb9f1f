/*
 * A fireball that moves back and forth along its HOPath points. The path is relative to its start
 * and eased, and it loops forever in yoyo mode. The sprite is flipped vertically at the end of
 * each pass.
 */
using Rooster;
using DG.Tweening;
using Holoville.HOTween.Path;
using UnityEngine;

public class T_BallFire : BaseTrap
{
    public float speed = 1.4f;

    // Use this for initialization
    void Start()
    {
        var path = GetComponent<HOPath>();
        // The speed field is used as a duration. With 1.4, each pass takes a random time between
        // 1.4 and 1.9 seconds.
        trans.DOPath(path.Points, Random.Range(speed, speed + 0.5f), PathType.Linear, PathMode.Ignore).SetRelative().SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).OnStepComplete(() =>
        {
            Flip();
        });
    }

    public void Flip()
    {
        var scale = trans.localScale;
        scale.y *= -1;
        trans.localScale = scale;
    }
}
