/*
 * The first hit gives one coin and activates the level's vine object, also killing a tracked
 * enemy. hasAction is never reset, so later calls do nothing. The stone sprite is applied when the
 * bounce ends.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_BrickTree : BaseItem
{
	private GameObject enemy;

	public void Action()
	{
		if (!hasAction)
		{
			hasAction = true;
			AddPoolCoin();
			EnemyDeath();
			// The vine appears at the moment of the hit, before the bounce starts.
			LevelManager.Instance.vine.SetActive(true);
			LevelManager.Instance.UpdateScore(score);
			LevelManager.Instance.UpdateCoin();
			SoundManager.Instance.PlaySound("smb_coin");
			trans.DOLocalMoveY(beginPosition.y + bounceHeight, timeTween).OnComplete(delegate
			{
				trans.DOLocalMoveY(beginPosition.y, timeTween).OnComplete(delegate
				{
					// The sprite changes only once the block is back at beginPosition.
					M_Sprite.SetSprite(stone);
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
