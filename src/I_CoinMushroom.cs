/*
 * Spawns one power-up from a coin block. It kills any tracked enemy, bounces, plays the sound at
 * the peak and spawns the item when the block is back down. type chooses the mushroom pool. A
 * Poison block gives a mushroom when IsSmall is true and a flower otherwise. hasAction stays true
 * afterward, so only the first hit does anything.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_CoinMushroom : BaseItem
{
	public I_TypeMushroom type;

	/// <summary>
	/// The pool name is chosen in Action and consumed by AddMushroom inside the tween callback.
	/// </summary>
	private string pool_mushroom;

	private GameObject enemy;

	public void Action()
	{
		if (!hasAction)
		{
			hasAction = true;
			EnemyDeath();
			if (type == I_TypeMushroom.Mushroom)
			{
				pool_mushroom = "Pool_Mushroom_Life";
			}
			else if (type == I_TypeMushroom.Poison)
			{
				pool_mushroom = "Pool_Mushroom_Poison";
			}
			trans.DOLocalMoveY(beginPosition.y + bounceHeight, timeTween).OnComplete(delegate
			{
				SoundManager.Instance.PlaySound("smb_powerup_appears");
				trans.DOLocalMoveY(beginPosition.y, timeTween).OnComplete(delegate
				{
					// The Poison branch checks size at spawn time, after the bounce, not at the
					// moment of the hit.
					if (type == I_TypeMushroom.Poison)
					{
						if (Mario.Instance.marioPlayer.IsSmall())
						{
							AddMushroom();
						}
						else
						{
							AddFlower();
						}
					}
					else
					{
						AddMushroom();
					}
				});
			});
		}
	}

	private void AddMushroom()
	{
		Rigidbody2D rigid = PoolUtils.Spawn<Rigidbody2D>(pool_mushroom, trans.position, Quaternion.identity);
		// The item stays kinematic while rising 0.54 over 1 second, then falls under physics and
		// starts Move.
		rigid.transform.DOLocalMoveY(rigid.transform.position.y + 0.54f, 1f).OnComplete(delegate
		{
			rigid.isKinematic = false;
			rigid.GetComponent<Mushroom>().Move();
		});
		M_Sprite.SetSprite(stone);
	}

	private void AddFlower()
	{
		Rigidbody2D flower = PoolUtils.Spawn<Rigidbody2D>("Pool_Flower", trans.position, Quaternion.identity);
		flower.transform.DOLocalMoveY(flower.transform.position.y + 0.54f, 1f).OnComplete(delegate
		{
		});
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
