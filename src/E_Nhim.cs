/*
 * Walking enemy started by Move. It translates sideways each frame and turns through
 * ChangeDirection when a side ray meets mushroomMask, or, in AI mode, when a downward ray misses
 * ground. The three deaths match the other walkers: an animation in place, a spinning throw, or
 * instant removal.
 */
using UnityEngine;
using Rooster;

public class E_Nhim : BaseEnemy
{
	public LayerMask mushroomMask;
	public EnemyMoveType enemyMoveType;
	public int numberRays = 2;

	RayDirection rayDirection;
	Vector2 moveDirection;
	bool isMove;

	void Start ()
	{
	
	}

	public void Move ()
	{
		isMove = true;
		moveDirection = Vector2.left;
		rayDirection = RayDirection.Left;
		FlipX (moveDirection);
	}

	void Update ()
	{
		if (isMove == false)
			return;

		trans.Translate (moveDirection * speed * Time.deltaTime);

		// Each downward ray that misses calls ChangeDirection once. An even number of misses in
		// one frame, such as both rays in mid-air, therefore leaves the heading as it was.
		if (enemyMoveType == EnemyMoveType.AI) {
			for (int i = 0; i < numberRays; i++) {
				RoosterRayCast.RayCastCollider (box2D, i, numberRays, RayDirection.Down, 0.10f, mushroomMask, Color.black, delegate(Collider2D col) {

					if (col == null)
						ChangeDirection ();
				}, true);
			}
		}

		for (int i = 0; i < numberRays; i++) {
			RoosterRayCast.RayCastCollider (box2D, i, numberRays, rayDirection, 0.08f, mushroomMask, 0.02f, Color.black, delegate(Collider2D col) {
				if (col != null) {
					ChangeDirection ();
				}
			}, true);
		}
	}

	/// <summary>
	/// The ray direction, the move direction and the sprite facing are all toggled together so they
	/// never disagree.
	/// </summary>
	void ChangeDirection ()
	{
		rayDirection = rayDirection == RayDirection.Right ? RayDirection.Left : RayDirection.Right;
		moveDirection = moveDirection == Vector2.right ? Vector2.left : Vector2.right;
		FlipX (moveDirection);
	}

	public void Death ()
	{
		if (isDeath)
			return;
		isDeath = true;
		isMove = false;

		DisableCollide ();

		anim.Play (enemyAnim.death);
		Destroy (gameObject, 1);

		DeathScore ();
	}

	public void Death1 ()
	{
		if (isDeath)
			return;
		isDeath = true;
		isMove = false;

		box2D.enabled = false;
		rigid.freezeRotation = false;
		rigid.AddTorque (-120);
		rigid.AddRelativeForce (new Vector2 (0, 50));
		rigid.velocity = new Vector2 (0, 4);

		Destroy (gameObject, 1);

		DeathScore ();
	}

	public void Death2 ()
	{
		Destroy (gameObject);
	}
}
