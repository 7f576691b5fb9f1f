/*
 * Enemy whose behaviour depends on type. A Bird follows its HOPath points, relative to its start,
 * in an endless CatmullRom yoyo tween and flips at each end. Other kinds stand still until Move,
 * then walk and reverse when a side ray hits mushroomMask. Death is the stomp, Death1 throws the
 * body off spinning, and Death2 removes it at once.
 */
using UnityEngine;
using Rooster;
using Holoville.HOTween.Path;
using DG.Tweening;

public class E_Nam : BaseEnemy, IBaseEnemy
{
	public LayerMask mushroomMask;
	public int numberRays = 3;
	public ENamType type;

	RayDirection rayDirection;
	Vector2 moveDirection;
	bool isMove;
	Tweener tween;

	void Start ()
	{
		if (type == ENamType.Bird) {
			// Here `speed` is the duration of one pass along the path in seconds.
			tween = trans.DOPath (GetComponent<HOPath> ().Points, speed, PathType.CatmullRom, PathMode.Ignore, 10, Color.green)
				.SetRelative ().SetEase (Ease.Linear).SetLoops (-1, LoopType.Yoyo)
				.OnStepComplete (delegate() {
					Flip ();
				});
		}
	}

	public void Move ()
	{
		// Move takes effect only once, and birds never walk because their motion belongs to the
		// tween.
		if (isMove == true || type == ENamType.Bird)
			return;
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
			RoosterRayCast.RayCastCollider (box2D, i, numberRays, rayDirection, 0.08f, mushroomMask, 0.06f, Color.black, delegate(Collider2D col) {

				if (col != null) {
					rayDirection = rayDirection == RayDirection.Right ? RayDirection.Left : RayDirection.Right;
					moveDirection = moveDirection == Vector2.right ? Vector2.left : Vector2.right;
					FlipX (moveDirection);
				}
			}, true);
		}
	}

	public void Death ()
	{
		if (isDeath)
			return;

		// For a bird, isDeath is still false when Death1 is called, so Death1's own guard passes
		// and it does the work. isDeath is only set at the end of this method.
		if (type == ENamType.Bird) {
			tween.Pause ();

			Death1 ();
		} else {
			isMove = false;

			DisableCollide ();

			anim.Play (enemyAnim.death);
			Destroy (gameObject, 1);

			DeathScore ();

			SoundManager.Instance.PlaySound ("smb_stomp");
		}
		isDeath = true;
	}

	public void Death1 ()
	{
		if (isDeath)
			return;
		// Only birds have a tween. Pausing it stops the tween from overriding the position while
		// the physics throw runs.
		if (type == ENamType.Bird)
			tween.Pause ();
		
		isDeath = true;
		isMove = false;

		box2D.enabled = false;
		rigid.freezeRotation = false;
		rigid.isKinematic = false;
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
