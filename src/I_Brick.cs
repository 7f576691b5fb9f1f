/*
 * Makes a block react to Action: while IsSmall is true the block only bumps, and otherwise it
 * shatters into four pooled pieces and is destroyed. Collision and trigger callbacks remember the
 * last enemy, or the last object with a Coin component, touching the block. EnemyDeath kills or
 * collects that object at the moment of the hit. The hasAction flag stops a second hit from
 * starting while one is still running.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_Brick : BaseItem, IBaseItem
{
	/// <summary>
	/// Last enemy or Coin object touching the block; null when nothing is tracked.
	/// </summary>
	private GameObject enemy;

	public void Action()
	{
		// Bump path: the flag is cleared only when the return tween completes, so any hit during
		// the bounce is ignored.
		if (Mario.Instance.marioPlayer.IsSmall() && !hasAction)
		{
			EnemyDeath();
			hasAction = true;
			SoundManager.Instance.PlaySound("smb_bump");
			trans.DOLocalMoveY(beginPosition.y + bounceHeight, timeTween).OnComplete(delegate
			{
				trans.DOLocalMoveY(beginPosition.y, timeTween).OnComplete(delegate
				{
					hasAction = false;
				});
			});
		}
		else if (!hasAction)
		{
			// The break path never clears the flag, so no later hit runs before the object is
			// destroyed after timeAction.
			hasAction = true;
			EnemyDeath();
			SoundManager.Instance.PlaySound("smb_breakblock");
			Run.After(timeAction, delegate
			{
				// Two pieces fly up and outward and two drop down and outward; the x signs mirror
				// them left and right.
				AddBreak(new Vector2(-50f, 50f), new Vector2(-2f, 4f));
				AddBreak(new Vector2(50f, 50f), new Vector2(2f, 4f));
				AddBreak(new Vector2(-20f, -20f), new Vector2(-2f, -2f));
				AddBreak(new Vector2(20f, -20f), new Vector2(2f, -2f));
				Destroy(gameObject);
			});
		}
	}

	private void AddBreak(Vector2 force, Vector2 velocity)
	{
		Rigidbody2D piece = PoolUtils.Spawn<Rigidbody2D>("Pool_Break", trans.position, Quaternion.identity);
		piece.AddRelativeForce(force);
		piece.velocity = velocity;
		// Each piece is despawned back to its pool with a delay argument of 2.
		PoolUtils.Despawn(piece.transform, 2f);
	}

	public override void OnCollisionEnter2D(Collision2D col)
	{
		if (col.collider.CompareTag("E_Enemy"))
		{
			enemy = col.gameObject;
		}
		else if (col.collider.CompareTag("I_Item") && col.collider.GetComponent(typeof(Coin)))
		{
			enemy = col.gameObject;
		}
	}

	public override void OnTriggerEnter2D(Collider2D col)
	{
		if (col.CompareTag("I_Item") && col.GetComponent(typeof(Coin)))
		{
			enemy = col.gameObject;
		}
	}

	public override void OnCollisionExit2D(Collision2D col)
	{
		if (col.collider.CompareTag("E_Enemy"))
		{
			enemy = null;
		}
	}

	private void EnemyDeath()
	{
		if (enemy != null)
		{
			if (enemy.GetComponent(typeof(E_Nam)))
			{
				enemy.GetComponent<E_Nam>().Death1();
			}
			else if (enemy.GetComponent(typeof(E_Ech)))
			{
				enemy.GetComponent<E_Ech>().Death1();
			}
			else if (enemy.GetComponent(typeof(E_Nhim)))
			{
				enemy.GetComponent<E_Nhim>().Death1();
			}
			else if (enemy.GetComponent(typeof(E_Rua)))
			{
				enemy.GetComponent<E_Rua>().Death1();
			}
			else if (enemy.GetComponent(typeof(E_RuaNemRiu)))
			{
				enemy.GetComponent<E_RuaNemRiu>().Death1();
			}
			else if (enemy.GetComponent(typeof(Coin)) && enemy.activeSelf)
			{
				enemy.GetComponent<Coin>().Action1();
			}
			// Cleared after every call, so one hit acts on a tracked object only once.
			enemy = null;
		}
	}
}
