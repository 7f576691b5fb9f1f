/*
 * Enemy that follows the player's x position and drops pooled E_Nhim walkers every `time` seconds.
 * No walker is spawned while the player is going down a pipe.
 */
using UnityEngine;
using Rooster;
using System.Collections;

public class E_MatTroi : BaseEnemy, IBaseEnemy
{
	public float distance = 1;
	public float time = 4;

	void Start ()
	{
		StartCoroutine ("Spawner");
	}

	void Update ()
	{
		// The target x is the player's x plus a random offset of distance to distance+0.5, drawn
		// again each frame, while y stays unchanged. Lerping by 5*deltaTime closes about 8% of the
		// gap per frame at 60 fps.
		trans.position = Vector3.Lerp (trans.position, new Vector3 (Mario.Instance.character.transform.position.x + Random.Range (distance, distance + 0.5f), trans.position.y), 5 * Time.deltaTime);
	}

	IEnumerator Spawner ()
	{
		while (true) {	
			yield return new WaitForSeconds (time);
			if (Mario.Instance.marioLeg.isPipeDown == false) {
				E_Nhim nhim = PoolUtils.Spawn<E_Nhim> ("E_Nhim", trans.position, Quaternion.identity);
				nhim.Move ();
			}
		}
	}

	public void Death ()
	{
	}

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

		// Ending Spawner here stops any walkers from appearing during the second before the object
		// is destroyed.
		StopAllCoroutines ();
		DeathScore ();
	}

	public void Death2 ()
	{
	}

	public void Move ()
	{
	}
}
