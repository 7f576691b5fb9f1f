/*
 * A coin block that has no collider until its first hit. The hit reveals its mesh and enables its
 * collider, and it pays out coins like I_Coin but with no enemy handling.
 */
using DG.Tweening;
using Rooster;
using UnityEngine;

public class I_HiddenCoin : BaseItem
{
	public int numberCoin;

	public MeshRenderer mesh;

	public override void Start()
	{
		base.Start();
		// The collider is turned off after base.Start runs, so the block starts with no solid
		// body.
		box2D.enabled = false;
	}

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
			// Needs mesh assigned; revealing happens on every payout hit.
			mesh.enabled = true;
			box2D.enabled = true;
			AddPoolCoin();
			LevelManager.Instance.UpdateScore(score);
			LevelManager.Instance.UpdateCoin();
			SoundManager.Instance.PlaySound("smb_coin");
			trans.DOLocalMoveY(beginPosition.y + bounceHeight, timeTween).OnComplete(delegate
			{
				trans.DOLocalMoveY(beginPosition.y, timeTween).OnComplete(delegate
				{
					hasAction = false;
					if (numberCoin <= 0)
					{
						M_Sprite.SetSprite(stone);
					}
				});
			});
		}
	}
}
