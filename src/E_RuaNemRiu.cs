/*
 * Stationary enemy that, while anything on areaMask lies within 5 units, turns toward Mario's
 * character and fires pooled bullets every fireRate seconds; when nothing is found it plays the
 * idle clip and stops firing.
 */
using Rooster;
using UnityEngine;

public class E_RuaNemRiu : BaseEnemy,IBaseEnemy
{
    public LayerMask areaMask;
    private float nextTime;
    public int numberRays = 4;
    public float fireRate = .4f;
    private bool isFire;

    public void Move()
    {		
    }

    /// <summary>
    /// Draws the same 5-unit detection radius used in Update when D.DRAW_CICLE is set.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        if (D.DRAW_CICLE)
        {
            Gizmos.color = new Color(0, 1, 0, 0.2f);
            Gizmos.DrawWireSphere(trans.position, 5);			
        }
    }

    private void Update()
    {		
        Collider2D col = Physics2D.OverlapCircle(trans.position, 5, areaMask);
        if (col != null)
        {
            isFire = true;
            if (trans.position.x > Mario.Instance.character.transform.position.x)
            {	

                FlipX(Vector2.left);
            }
            else
            {

                FlipX(Vector2.right);
            }
        }
        else
        {
            anim.Play(enemyAnim.idle);
            isFire = false;
        }
        // With fireRate 0.4, a shot at Time.time 10.0 sets nextTime to 10.4, so the next shot
        // comes on the first frame after 10.4.
        if (Time.time > nextTime && isFire == true)
        {
            nextTime = Time.time + fireRate;
            Fire();
        }
    }

    private void Fire()
    {
        if (isDeath)
        {
            return;
        }
        anim.Play(enemyAnim.attack);
        var bullet = PoolUtils.Spawn<BulletRuaNemRiu>("Pool_BulletRuaNemRiu", trans.position, Quaternion.identity);
        bullet.Move(IsLeft()?Vector2.left:Vector2.right);    
    }

    public void Death()
    {
    }

    /// <summary>
    /// Knock-off death like other enemies, also making the body non-kinematic so the torque, force
    /// and velocity take effect.
    /// </summary>
    public void Death1()
    {
        if (isDeath)
        {
            return;
        }
        isDeath = true;
        isFire = false;
        box2D.enabled = false;
        rigid.freezeRotation = false;
        rigid.isKinematic = false;
        rigid.AddTorque(-120);
        rigid.AddRelativeForce(new Vector2(0, 50));
        rigid.velocity = new Vector2(0, 4);
        Destroy(gameObject, 1);
        DeathScore();
    }

    public void Death2()
    {

    }


}
