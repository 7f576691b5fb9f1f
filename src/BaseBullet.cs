using UnityEngine;
using System.Collections;
using Rooster;

/// <summary>
/// Shared part of every bullet: spawned from a pool, it flies one way and goes back to the pool
/// after its lifetime.
/// </summary>
public class BaseBullet : MonoBase
{
	public float speed = 5;
	public float lifeTime = 3;

	Vector2 moveDirection;

	public void Move (Vector2 direction)
	{
		moveDirection = direction;
		// A despawn deactivates the bullet, which ends this coroutine, so a reused bullet gets a
		// full lifetime.
		StartCoroutine ("Life");
	}

	protected void Update ()
	{
		trans.Translate (moveDirection * speed * Time.deltaTime);
	}

	protected IEnumerator Life ()
	{
		yield return new WaitForSeconds (lifeTime);
		PoolUtils.Despawn (trans);
	}
}
