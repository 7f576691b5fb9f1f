/*
 * Pays out one coin per hit until numberCoin runs out, bouncing the block and killing an enemy
 * touching it; once empty, the block shows the stone sprite. Unlike I_Brick, EnemyDeath leaves the
 * tracked enemy set until OnCollisionExit2D clears it.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_BrickCoin : BaseItem, IBaseItem
{
	public int numberCoin;

	private GameObject enemy;

	public void Action()
	{
		// An empty block only reapplies the stone sprite on each call, with no bounce, score or
		// sound.
		if (numberCoin <= 0)
		{
			M_Sprite.SetSprite(stone);
		}
		else if (!hasAction)
		{
			hasAction = true;
			numberCoin--;
			AddPoolCoin();
			EnemyDeath();
			LevelManager.Instance.UpdateScore(score);
			LevelManager.Instance.UpdateCoin();
			SoundManager.Instance.PlaySound("smb_coin");
			trans.DOLocalMoveY(beginPosition.y + bounceHeight, timeTween).OnComplete(delegate
			{
				trans.DOLocalMoveY(beginPosition.y, timeTween).OnComplete(delegate
				{
					hasAction = false;
					// For example, numberCoin 1 drops to 0 on the hit, so the sprite switches once
					// the block is back down.
					if (numberCoin <= 0)
					{
						M_Sprite.SetSprite(stone);
					}
				});
			});
		}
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
