/*
 * A pickup mushroom that waits until Move is called. After that, every frame it slides at one unit
 * per second and casts numberRays short rays toward its leading side. Any hit reverses both its
 * travel and the ray direction. Destroy always adds its score, shows a score popup only for Poison
 * type, and destroys the object.
 */
using Rooster;
using UnityEngine;

public class Mushroom : BaseItem
{
    public LayerMask mushroomMask;
    public int numberRays = 3;
    RayDirection rayDirection;
    Vector2 moveDirection;
    bool isMove;

    public I_TypeMushroom type;

    public void Move()
    {
        isMove = true;
        moveDirection = Vector2.right;
        rayDirection = RayDirection.Right;
    }

    void Update()
    {
        if (!isMove)
            return;

        trans.Translate(moveDirection * Time.deltaTime);

        for (int i = 0; i < numberRays; i++)
        {
            RoosterRayCast.RayCastCollider(box2D, i, numberRays, rayDirection, 0.08f, mushroomMask, Color.black, col =>
            {
                if (col != null)
                {
                    // The ray side and the travel vector are flipped together, so the next cast
                    // checks the new leading edge.
                    rayDirection = (rayDirection == RayDirection.Right) ? RayDirection.Left : RayDirection.Right;
                    moveDirection = (moveDirection == Vector2.right) ? Vector2.left : Vector2.right;
                }
            });
        }
    }

    public bool IsMushroomLife()
    {
        return type == I_TypeMushroom.Life;
    }

    public bool IsMushroomPoison()
    {
        return type == I_TypeMushroom.Poison;
    }

    public void Destroy()
    {
        LevelManager.Instance.UpdateScore(score);
        if (IsMushroomPoison())
        {
            // Score is added for every mushroom, but the floating popup appears only for the
            // Poison type.
            HudText.ShowScore(trans, score);
        }
        rigid.isKinematic = true;
        Destroy(gameObject);
    }
}
