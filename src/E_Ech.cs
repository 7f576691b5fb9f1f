/*
 * Hopping walker that does nothing until Move starts it. After that, each frame it translates
 * sideways, reverses when a side ray hits mushroomMask, and hops when a downward ray finds ground.
 * Death plays a death animation in place, Death1 throws the body off spinning, and Death2 removes
 * it at once.
 */
using UnityEngine;
using Rooster;

public class E_Ech : BaseEnemy
{
	public LayerMask mushroomMask;
	public int numberRays = 3;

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

		for (int i = 0; i < numberRays; i++) {
			RoosterRayCast.RayCastCollider (box2D, i, numberRays, rayDirection, 0.08f, mushroomMask, Color.black, delegate(Collider2D col) {

				if (col != null) {
					// The ray direction and the move direction are flipped together, which keeps
					// the side being probed the same as the side being walked toward.
					rayDirection = rayDirection == RayDirection.Right ? RayDirection.Left : RayDirection.Right;
					moveDirection = moveDirection == Vector2.right ? Vector2.left : Vector2.right;
					FlipX (moveDirection);
				}
			}, true);
		}

		// The hopped flag makes several downward rays that touch ground in the same frame give
		// only one hop.
		bool hopped = false;
		for (int i = 0; i < numberRays; i++) {
			// The first ray that finds ground below launches a hop with upward velocity 3, so it
			// bounces continuously.
			RoosterRayCast.RayCastCollider (box2D, i, numberRays, RayDirection.Down, 0.08f, mushroomMask, 0.02f, Color.black, delegate(Collider2D col) {
				if (col != null && !hopped) {
					hopped = true;
					anim.Play (enemyAnim.walk);
					rigid.AddRelativeForce (new Vector2 (0, 50));
					// Setting the velocity to (0, 3) zeroes the x velocity, but walking still goes
					// on because horizontal motion comes from Translate rather than the rigidbody.
					rigid.velocity = new Vector2 (0, 3);
				}
			}, true);
		}
	}

	public void Death ()
	{
		if (isDeath)
			return;
		isDeath = true;
		isMove = false;

		// DisableCollide makes the body kinematic, so it stays where it is while the death
		// animation plays for the one second before destruction.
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
		rigid.AddTorque (60);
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
