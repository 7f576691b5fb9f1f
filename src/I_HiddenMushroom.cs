/*
 * A hidden block that cannot be seen or hit until Action reveals it. The reveal shows the mesh,
 * enables the collider, bounces the block up and back, and then spawns a pickup from a pool. For
 * Poison type, the pickup is a mushroom for small Mario and a flower otherwise. Each pickup rises
 * out of the block, and the block then switches to its stone sprite.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_HiddenMushroom : BaseItem
{
    public I_TypeMushroom type;
    public MeshRenderer mesh;

    private string pool_mushroom;

    public override void Start()
    {
        base.Start();
        // The collider stays off so the unrevealed block does not collide with anything.
        box2D.enabled = false;
    }

    public void Action()
    {
        // The hasAction flag makes the reveal happen only once.
        if (hasAction)
            return;

        hasAction = true;

        if (type == I_TypeMushroom.Life)
            pool_mushroom = "Pool_Mushroom_Life";
        else if (type == I_TypeMushroom.Poison)
            pool_mushroom = "Pool_Mushroom_Poison";

        mesh.enabled = true;
        box2D.enabled = true;
        trans.DOLocalMoveY(beginPosition.y + bounceHeight, timeTween).OnComplete(() =>
        {
            SoundManager.Instance.PlaySound("smb_powerup_appears");
            trans.DOLocalMoveY(beginPosition.y, timeTween).OnComplete(() =>
            {
                // Poison blocks check Mario's size when the bounce finishes, not when the block is
                // hit.
                if (type == I_TypeMushroom.Poison)
                {
                    if (Mario.Instance.marioPlayer.IsSmall())
                        AddMushroom();
                    else
                        AddFlower();
                }
                else
                {
                    AddMushroom();
                }
            });
        });
    }

    void AddMushroom()
    {
        var rigid = PoolUtils.Spawn<Rigidbody2D>(pool_mushroom, trans.position, Quaternion.identity);
        // The mushroom rises 0.54 units over one second. Physics is switched on only after that,
        // and Move then starts it walking.
        rigid.transform.DOLocalMoveY(rigid.transform.position.y + 0.54f, 1).OnComplete(() =>
        {
            rigid.isKinematic = false;
            rigid.GetComponent<Mushroom>().Move();
        });
        M_Sprite.SetSprite(stone);
    }

    void AddFlower()
    {
        var rigid = PoolUtils.Spawn<Rigidbody2D>("Pool_Flower", trans.position, Quaternion.identity);
        // The flower only rises and has no follow-up action once it arrives.
        rigid.transform.DOLocalMoveY(rigid.transform.position.y + 0.54f, 1).OnComplete(() =>
        {
        });
        M_Sprite.SetSprite(stone);
    }
}
