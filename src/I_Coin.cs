/*
 * Pays out one coin per hit until numberCoin reaches zero, bouncing the block each time and then
 * showing the stone sprite. Collision callbacks track an enemy or a Coin object touching the
 * block. EnemyDeath then kills that enemy or calls Action1 on that coin.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_Coin : BaseItem, IBaseItem
{
	public int numberCoin;

	private GameObject enemy;

	public void Action()
	{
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
					// Clearing the flag here means the next payout can start only after the bounce
					// finishes.
					hasAction = false;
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
		else if (col.collider.CompareTag("I_Item") && col.collider.GetComponent(typeof(Coin)))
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
		else if (col.gameObject == enemy)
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
			else if (enemy.GetComponent(typeof(Coin)))
			{
				enemy.GetComponent<Coin>().Action1();
			}
		}
	}
}
