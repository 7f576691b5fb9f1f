/*
 * Runs the level-end sequence: the character is disabled, sound and coroutines stop, and a score
 * from the character's height above the finish point is awarded. The flag then follows its path
 * and fires the "win" ad action, while the character slides down, gains physics, walks 5.5 units
 * right, hides, and triggers Win 3.6 seconds later.
 */
using UnityEngine;
using DG.Tweening;
using Holoville.HOTween;
using Rooster;
using SolteVio;
using Holoville.HOTween.Path;

public class Finish : MonoBase
{
    public HOPath path;

    public Transform flagItem;
    public Transform finishPoint;

    public void Action()
    {
        Mario.Instance.DisableCharacter();
        SoundManager.Instance.PlaySound("smb_flagpole");
        SoundManager.Instance.StopAllMusic();
        Mario.Instance.marioPlayer.StopAllCoroutines();
        LevelManager.Instance.StopAllCoroutines();
        // Each world unit above the finish point is worth 300 points, so 0.5 units above gives
        // 150.
        float heightByPlayer = (Mario.Instance.character.transform.position.y - finishPoint.position.y) * 300;

        // At or below the finish point, the score becomes 100.
        if (heightByPlayer <= 0)
            heightByPlayer = 100;
        HudText.ShowScore(finishPoint, (int)heightByPlayer);
        LevelManager.Instance.UpdateScore((int)heightByPlayer);
        // The path points are offsets from the flag's current position.
        flagItem.DOPath(path.Points, 1.5f).SetRelative().OnComplete(() => 
			{
				AmberAdsManager.Instance.Action("win");
			});
        Mario.Instance.character.transform.DOMoveY(finishPoint.position.y, 1.5f).OnComplete(() =>
        {
            Mario.Instance.character.gameObject.AddComponent<Rigidbody2D>();
            Mario.Instance.character.gameObject.AddComponent<BoxCollider2D>();
            Mario.Instance.character.GetComponent<Rigidbody2D>().freezeRotation = true;
            Run.After(0.2f, () =>
            {
                Mario.Instance.marioPlayer.anim.Play("PinkAlien_Walk");
                Mario.Instance.marioPlayer.anim.Play("WALK");
            });
            SoundManager.Instance.PlaySound("smb_stage_clear");
            Mario.Instance.character.transform.DOMoveX(Mario.Instance.character.transform.position.x + 5.5f, 3f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Mario.Instance.character.gameObject.SetActive(false);
                Run.After(3.6f, () =>
                {
                    LevelManager.Instance.Win();
                });
            });
        });
    }
}
