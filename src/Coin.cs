/*
 * Collectible coin: its collider stays off for 0.1 s after Start, and either action adds one coin,
 * adds this coin's score and plays the coin sound.
 */
using Rooster;
using UnityEngine;

public class Coin : BaseItem, IBaseItem
{

    public override void Start()
    {
        base.Start();
        box2D.enabled = false;
        Run.After(0.1f, () =>
         {
             box2D.enabled = true;
         });
    }

    public void Action()
    {
        LevelManager.Instance.UpdateCoin();
        LevelManager.Instance.UpdateScore(score);
        SoundManager.Instance.PlaySound("smb_coin");
        Destroy(gameObject);
    }

    /// <summary>
    /// Unlike Action, this plays the pooled pop-up coin and deactivates the object instead of
    /// destroying it.
    /// </summary>
    public void Action1()
    {
        AddPoolCoin();
        LevelManager.Instance.UpdateCoin();
        LevelManager.Instance.UpdateScore(score);
        SoundManager.Instance.PlaySound("smb_coin");
        gameObject.SetActive(false);
    }
}
