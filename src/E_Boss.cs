/*
 * Boss enemy that hops every `time` seconds and fires a pooled bullet to the left from gunTip
 * shortly after each hop. Hits arrive through UpdateHP, and Death1 runs once HP reaches zero.
 */
using UnityEngine;
using System.Collections;
using Rooster;

public class E_Boss : BaseEnemy, IBaseEnemy {
	public int HP;
	public float time = 3;
	public Transform gunTip;

	void Start()
	{
		StartCoroutine ("Jump");
	}

	IEnumerator Jump()
	{
		while(true){
			yield return new WaitForSeconds (time);

			rigid.velocity = new Vector2 (0, 7);

			// The random delay of 0 to 0.22 s makes each shot leave at a different point in the
			// hop.
			Run.After (Random.Range (0, 0.22f), () => {
				BulletBoss bullet = PoolUtils.Spawn<BulletBoss> ("Pool_BulletBoss", gunTip.position, Quaternion.identity);
				bullet.Move (Vector2.left);

				SoundManager.Instance.PlaySound("smb_bowserfire");
			});
		}
	}

	public void Move ()
	{
	}

	public void Death ()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// isDeath makes any repeat call do nothing. The body spins and is thrown upward under physics,
	/// then destroyed one second later.
	/// </summary>
	public void Death1 ()
	{
		if (isDeath)
			return;
		isDeath = true;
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
	}

	/// <summary>
	/// Each hit removes one point, so a boss with HP 3 dies on the third hit.
	/// </summary>
	public void UpdateHP(){
		SoundManager.Instance.PlaySound("smb_kick");
		HP--;

		if (HP <= 0)
			Death1 ();
	}
}
