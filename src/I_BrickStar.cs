/*
 * Releases a star from a block once. The hit kills any enemy tracked by the collision callbacks,
 * the block bounces, and the star spawns after the block lands back. hasAction is never reset, so
 * later calls do nothing.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_BrickStar : BaseItem
{
	private GameObject enemy;

	public void Action()
	{
		if (!hasAction)
		{
			hasAction = true;
			EnemyDeath();
			trans.DOLocalMoveY(beginPosition.y + bounceHeight, timeTween).OnComplete(delegate
			{
				// The sound plays at the peak, between the up and down tweens.
				SoundManager.Instance.PlaySound("smb_powerup_appears");
				trans.DOLocalMoveY(beginPosition.y, timeTween).OnComplete(delegate
				{
					AddStar();
				});
			});
		}
	}

	private void AddStar()
	{
		Rigidbody2D rigid = PoolUtils.Spawn<Rigidbody2D>("Pool_Star", trans.position, Quaternion.identity);
		// The star rises 0.54 over 1 second, then becomes non-kinematic and Move starts it.
		rigid.transform.DOLocalMoveY(rigid.transform.position.y + 0.54f, 1f).OnComplete(delegate
		{
			rigid.isKinematic = false;
			rigid.GetComponent<Star>().Move();
		});
		// The stone sprite is set right after spawning, before the star finishes rising.
		M_Sprite.SetSprite(stone);
	}

	public override void OnCollisionEnter2D(Collision2D col)
	{
		if (col.collider.CompareTag("E_Enemy"))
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
		}
	}
}
