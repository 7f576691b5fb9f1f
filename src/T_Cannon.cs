/*
 * A cannon that fires a pooled bullet from gunTip every fireRate seconds and plays its animation
 * on each shot. The bullet is sent right when the cannon's x scale is negative and left otherwise.
 */
using Rooster;
using UnityEngine;

public class T_Cannon : BaseTrap
{
    public Transform gunTip;

    public float fireRate = 0.4f;
    private float nextTime;

    private bool isFire;

    void Start()
    {
        isFire = true;
    }

    void Update()
    {
        if (Time.time > nextTime && isFire)
        {
            // nextTime starts at 0, so the first shot fires on the first frame. After that, with
            // 0.4, shots follow about 0.4 seconds apart.
            nextTime = Time.time + fireRate;
            Fire();
        }
    }

    void Fire()
    {
        anim.Play();
        var bullet = PoolUtils.Spawn<BulletCannon>("Pool_BulletCannon", gunTip.position, Quaternion.identity);

        if (trans.localScale.x < 0)
        {
            bullet.Move(Vector2.right);
        }
        else
        {
            bullet.Move(Vector2.left);
        }
    }
}
