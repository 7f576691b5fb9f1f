/*
 * Enemy that walks, turns at walls and ledges, and is switched between walking, idle defense and
 * fast sliding by Defense. Update moves it each frame and raycasts ahead on mushroomMask. A
 * ComeBack coroutine turns idle defense back into walking after 3 s. Death and Death1 check
 * isDeath, so score is given once.
 */
using System.Collections;
using Rooster;
using UnityEngine;

public class E_Rua : BaseEnemy
{
    public LayerMask mushroomMask;
    public EnemyMoveType enemyMoveType;
    public float speedDefense = 3;
    public int numberRays = 2;
    private RayDirection rayDirection;
    private Vector2 moveDirection;
    private bool isMove;
    /// <summary>
    /// Walking speed saved in Start so Defense can restore it after sliding at speedDefense.
    /// </summary>
    private float beginSpeed;
    private bool isAction;
    private bool isActive;


    private void Start()
    {
        beginSpeed = speed;
    }

    /// <summary>
    /// Only the first call has any effect; it starts movement to the left.
    /// </summary>
    public void Move()
    {
        if (isActive)
        {
            return;
        }
        isActive = true;
        isMove = true;
        moveDirection = Vector2.left;
        rayDirection = RayDirection.Left;
        FlipX(moveDirection);
    }

    private void Update()
    {
        if (!isMove)
        {
            return;
        }
        trans.Translate(moveDirection*speed*Time.deltaTime);
        // Ledge check, used only in AI mode outside the defense clip: any downward ray that hits
        // nothing on mushroomMask turns the enemy around.
        if (enemyMoveType == EnemyMoveType.AI&&anim.CurrentClip.name!=enemyAnim.defense)
        {
            for (var i = 0; i < numberRays; i++) {
			    RoosterRayCast.RayCastCollider (box2D, i, numberRays, RayDirection.Down, 0.1f, mushroomMask, Color.black,col=>{
			
				    if (col == null) {
					    ChangeDirection ();
				    }


			    });
            }
        }
        // Wall check: any ray reaching 0.12 units ahead in the move direction that hits
        // mushroomMask turns the enemy around.
        for (int i = 0; i < numberRays; i++) {
            RoosterRayCast.RayCastCollider (box2D, i, numberRays, rayDirection, 0.12f, mushroomMask, 0.02f, Color.black,col=> {
                if (col != null) {

                    ChangeDirection ();
                }

            });							
        }
    }

    /// <summary>
    /// Ray direction and move vector flip together so the wall rays keep facing the way the enemy
    /// moves.
    /// </summary>
    private void ChangeDirection()
    {
        rayDirection = rayDirection == RayDirection.Right ? RayDirection.Left : RayDirection.Right;
        moveDirection = moveDirection == Vector2.right ? Vector2.left : Vector2.right;
        FlipX(moveDirection);
    }

    /// <summary>
    /// isAction blocks repeat calls for 0.2 s, so calls that close together advance at most one
    /// state.
    /// </summary>
    public void Defense()
    {
        if (isAction)
        {
            return;
        }
        isAction = true;
        Run.After(0.2f, () => { isAction = false; });
        SoundManager.Instance.PlaySound("smb_kick");
        // Idle in defense: slide at speedDefense away from Mario's character, e.g. enemy at x=5
        // and character at x=3 slides right, and cancel ComeBack so the slide continues.
        if (anim.CurrentClip.name == enemyAnim.defense&&!isMove) // Đi nhanh
        {
            StopCoroutine("ComeBack");
            isMove = true;
            speed = speedDefense;
            if (trans.position.x > Mario.Instance.character.transform.position.x)
            {	
                rayDirection = RayDirection.Right;
                moveDirection = Vector2.right;
            }
            else
            {
                rayDirection = RayDirection.Left;
                moveDirection = Vector2.left;
            }
            gameObject.layer = 18;
        }
        else if(anim.CurrentClip.name == enemyAnim.defense && isMove ) //IDLE
        {
            // Sliding: stop, restore walking speed and restart the 3 s ComeBack timer.
            isMove = false;
            speed = beginSpeed;
            RunCT("ComeBack");
            gameObject.layer = 17;
        }
        else
        {
            // Walking: stop and play the defense clip; ComeBack resumes walking later.
            isMove = false;
            anim.Play(enemyAnim.defense);
            RunCT("ComeBack");
        }
    }

    IEnumerator ComeBack()
    {
        yield return new WaitForSeconds(3);
        Back();
    }

    /// <summary>
    /// Resumes along the last moveDirection at the current speed.
    /// </summary>
    private void Back()
    {
        isMove = true;
        anim.Play(enemyAnim.walk);
        gameObject.layer = 17;
    }

    /// <summary>
    /// Plays the death clip with collisions off and removes the object after 1 s.
    /// </summary>
    public void Death()
    {
        if (isDeath)
        {
            return;
        }
        isDeath = true;
        isMove = false;
        DisableCollide ();
        anim.Play(enemyAnim.death);
        Destroy(gameObject, 1);
        DeathScore();
    }

    /// <summary>
    /// Knock-off death: collider off, rotation freed, spun and launched upward at 4 units/s,
    /// removed after 1 s.
    /// </summary>
    public void Death1()
    {
        if (isDeath)
        {
            return;
        }
        isDeath = true;
        isMove = false;
        box2D.enabled = false;
        rigid.freezeRotation = false;
        rigid.AddTorque(-120);
        rigid.AddRelativeForce(new Vector2(0, 50));
        rigid.velocity = new Vector2(0, 4);
        Destroy(gameObject, 1);
        DeathScore();
    }

    /// <summary>
    /// Removes the object at once, without the isDeath check or score.
    /// </summary>
    public void Death2()
    {
        Destroy(gameObject);	
    }

    public bool IsNormal()
    {
        return anim.CurrentClip.name==enemyAnim.walk;
    }

    public bool IsDefenseMove()
    {
        return anim.CurrentClip.name==enemyAnim.defense&&isMove;
    }

    public bool IsDefenseIdle()
    {
        return anim.CurrentClip.name==enemyAnim.defense&&!isMove;
    }

    /// <summary>
    /// Only the E_Rua branch requires this enemy to be sliding; the other listed types get Death1
    /// on any contact with an E_Enemy collider.
    /// </summary>
    public override void OnCollisionEnter2D(Collision2D col)
    {
        if (col.collider.CompareTag("E_Enemy"))
        {
            if(col.collider.GetComponent(typeof(E_Nam)))
            {
                col.collider.GetComponent<E_Nam>().Death1();						
            }
            else if (col.collider.GetComponent(typeof(E_Nhim)))
            {
                col.collider.GetComponent<E_Nhim>().Death1();						
            }
            else if (col.collider.GetComponent(typeof(E_Rua)) && IsDefenseMove())
            {
                col.collider.GetComponent<E_Rua>().Death1();						
            }
            else if (col.collider.GetComponent(typeof(E_RuaNemRiu)))
            {
                col.collider.GetComponent<E_RuaNemRiu>().Death1();						
            }
            else if (col.collider.GetComponent(typeof(E_Ca)))
            {
                col.collider.GetComponent<E_Ca>().Death1();						
            }
        }
    }
}
