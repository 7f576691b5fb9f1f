/*
 * Enemy that waits timeStart seconds and then follows its HOPath points, relative to where it
 * starts, in an endless linear yoyo tween.
 */
using UnityEngine;
using Rooster;
using Holoville.HOTween.Path;
using DG.Tweening;

public class E_Ca : BaseEnemy, IBaseEnemy
{
    public float timeStart;
    HOPath path;
    Tweener tween;
    
    void Start()
    {
        path = GetComponent<HOPath>();

        // `speed` is used as the tween duration in seconds and is drawn at random between speed
        // and speed+0.5, so larger values move more slowly.
        Run.After(timeStart, () => {
            tween = trans.DOPath(path.Points, Random.Range(speed, speed + 0.5f), PathType.Linear, PathMode.Ignore, 10)
                        .SetRelative().SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo)
                        .OnStepComplete(delegate () {
                        });
        });
    }

    public void Move() { }

    public void Death() { }

    /// <summary>
    /// The tween is killed so it stops driving the transform while physics throws the spinning body
    /// before it is destroyed a second later.
    /// </summary>
    public void Death1()
    {
        if (isDeath)
            return;
        isDeath = true;

        rigid.isKinematic = false;
        box2D.enabled = false;
        rigid.freezeRotation = false;
        rigid.AddTorque(-120);
        rigid.AddRelativeForce(new Vector2(0, 50));
        rigid.velocity = new Vector2(0, 4);

        tween.Kill();

        Destroy(gameObject, 1);

        DeathScore();
    }

    public void Death2() { }
}
