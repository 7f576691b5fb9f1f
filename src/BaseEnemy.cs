/*
 * Shared base for the enemy behaviours. Awake caches the box collider, rigidbody and sprite
 * animator from the same object, and the subclasses' movement and death routines use these, so a
 * subclass that overrides Awake must call base.Awake. Facing is held in the sign of the local x
 * scale, with positive meaning left.
 */
using UnityEngine;
using Rooster;

public class BaseEnemy : MonoBase
{

	public EnemyAnim enemyAnim;
	public int score;
	public float speed = 1;
	protected BoxCollider2D box2D;
	protected Rigidbody2D rigid;
	protected tk2dSpriteAnimator anim;

	protected bool isDeath;

	public override void Awake ()
	{
		base.Awake ();

		box2D = GetComponent<BoxCollider2D> ();
		rigid = GetComponent<Rigidbody2D> ();
		anim = GetComponent<tk2dSpriteAnimator> ();
	}

	/// <summary>
	/// Moving right sets x scale to -1 and moving left sets it to +1; any other direction leaves
	/// the scale unchanged. FlipX and FlipY each overwrite the whole scale, which resets the other
	/// axis.
	/// </summary>
	protected void FlipX (Vector2 direction)
	{
		if (direction == Vector2.right) {
			trans.localScale = new Vector2 (-1, 1);
		} else if (direction == Vector2.left) {
			trans.localScale = new Vector2 (1, 1);
		}
	}

	protected void FlipY (Vector2 direction)
	{
		if (direction == Vector2.up) {
			trans.localScale = new Vector2 (1, 1);
		} else if (direction == Vector2.down) {
			trans.localScale = new Vector2 (1, -1);
		}
	}

	public void Flip ()
	{
		Vector3 scale = trans.localScale;
		scale.x *= -1;
		trans.localScale = scale;
	}

	protected bool IsLeft ()
	{
		return trans.localScale.x > 0;
	}

	protected bool IsRight ()
	{
		return trans.localScale.x < 0;
	}

	protected void DisableCollide ()
	{
		rigid.isKinematic = true;
		box2D.enabled = false;
	}

	/// <summary>
	/// StopCoroutine by name ends any running copy first, so at most one instance of that named
	/// coroutine runs on this object.
	/// </summary>
	protected void RunCT (string fnc)
	{
		StopCoroutine (fnc);
		StartCoroutine (fnc);
	}

	public void DeathScore ()
	{
		LevelManager.Instance.UpdateScore (score);

		HudText.ShowScore (trans, score);

		SoundManager.Instance.PlaySound ("smb_kick");
	}
}
