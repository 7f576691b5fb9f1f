/*
 * A bouncing star pickup that waits until Move is called. After that it slides at two units per
 * second and casts rays sideways and downward each frame. A side hit reverses its direction. A
 * downward hit means it is on the ground and launches it upward, and the bounced flag limits this
 * to one launch per frame even when several rays hit. Destroy stops the movement and returns the
 * star to its pool.
 */
using Rooster;
using UnityEngine;

public class Star : BaseItem
{
    public LayerMask starMask;
    public int numberRays = 3;
    RayDirection rayDirection;
    Vector2 moveDirection;
    bool isMove;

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

        // Moves at twice the mushroom's speed.
        trans.Translate(moveDirection * 2 * Time.deltaTime);

        bool bounced = false;
        for (int i = 0; i < numberRays; i++)
        {
            RoosterRayCast.RayCastCollider(box2D, i, numberRays, rayDirection, 0.08f, starMask, Color.black, col =>
            {
                if (col != null)
                {
                    rayDirection = (rayDirection == RayDirection.Right) ? RayDirection.Left : RayDirection.Right;
                    moveDirection = (moveDirection == Vector2.right) ? Vector2.left : Vector2.right;
                }
            });

            // A downward hit means the star is on ground, so it bounces up again, once a frame.
            RoosterRayCast.RayCastCollider(box2D, i, numberRays, RayDirection.Down, 0.08f, starMask, Color.black, col =>
            {
                if (col != null && !bounced)
                {
                    bounced = true;
                    AddStarForce();
                }
            });
        }
    }

    void AddStarForce()
    {
        rigid.AddRelativeForce(new Vector2(0, 50));
        // Setting the velocity directly makes every bounce start at the same upward speed of 3, no
        // matter how fast the star was falling.
        rigid.velocity = new Vector2(0, 3);
    }

    public void Destroy()
    {
        isMove = false;
        rigid.isKinematic = true;
        // Returned to the pool rather than destroyed, so Move must be called again to restart a
        // reused star.
        PoolUtils.Despawn(trans);
    }
}
