/*
 * A hidden block that releases a star. Action works only once. It shows the mesh, enables the
 * collider and bounces the block up and back with the sound. It then spawns a pooled star, which
 * rises 0.54 units over one second before physics is enabled and Move starts it.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_HiddenStar : BaseItem
{
    public MeshRenderer mesh;

    public override void Start()
    {
        base.Start();
        box2D.enabled = false;
    }

    public void Action()
    {
        if (hasAction)
            return;

        hasAction = true;

        mesh.enabled = true;
        box2D.enabled = true;
        trans.DOLocalMoveY(beginPosition.y + bounceHeight, timeTween).OnComplete(() =>
        {
            SoundManager.Instance.PlaySound("smb_powerup_appears");
            trans.DOLocalMoveY(beginPosition.y, timeTween).OnComplete(() =>
            {
                AddStar();
            });
        });
    }

    void AddStar()
    {
        var rigid = PoolUtils.Spawn<Rigidbody2D>("Pool_Star", trans.position, Quaternion.identity);
        rigid.transform.DOLocalMoveY(rigid.transform.position.y + 0.54f, 1).OnComplete(() =>
        {
            rigid.isKinematic = false;
            rigid.GetComponent<Star>().Move();
        });
        // The block turns to stone as soon as the star spawns, without waiting for its rise.
        M_Sprite.SetSprite(stone);
    }
}
