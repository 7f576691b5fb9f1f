/*
 * Shared base for items: Start caches the sprite, animator, box collider, rigidbody and starting
 * local position, which subclasses read after calling base.Start.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class BaseItem : MonoBase
{
    public GameObject EnemyTarget { get; set; }

    protected Vector2 beginPosition;

    protected bool hasAction;

    protected tk2dSprite M_Sprite;

    protected BoxCollider2D box2D;

    protected Rigidbody2D rigid;

    public int score;

    protected tk2dSpriteAnimator anim;

    protected float timeAction = 0.016f;

    protected float timeTween = 0.1f;

    protected float bounceHeight = 0.2f;

    protected string stone="atlas/7";

    public virtual void Start()
    {
        anim = GetComponent<tk2dSpriteAnimator>();
        beginPosition = trans.localPosition;
        M_Sprite = GetComponent<tk2dSprite>();
        box2D = GetComponent<BoxCollider2D>();
        rigid = GetComponent<Rigidbody2D>();
    }

    /// <summary>
    /// The pooled coin rises to one unit above this item's world Y, then drops to 0.2 above it,
    /// taking 0.2 s per leg, and is despawned when the second tween ends.
    /// </summary>
    protected void AddPoolCoin()
    {
        Transform coin = PoolUtils.Spawn<Transform>("Pool_Coin", trans.position, Quaternion.identity);
        coin.DOLocalMoveY(trans.position.y + 1, 0.2f).OnComplete(() =>
        {
            coin.DOLocalMoveY(trans.position.y + 0.2f, 0.2f).OnComplete(() =>
            {
                PoolUtils.Despawn(coin);
            });
        });
    }

    /// <summary>
    /// True only when looking up the stone sprite name in the sprite's collection returns an id
    /// above -1.
    /// </summary>
    public bool IsStone()
    {
        return M_Sprite.GetSpriteIdByName(stone)>-1;
    }
}
