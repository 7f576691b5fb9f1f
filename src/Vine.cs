/*
 * Action always hides the level background, because type is set to Up first. It then moves Mario's
 * character and the camera to the point position.
 */
using Rooster;
using UnityEngine;

public class Vine : MonoBase
{
    public Transform point;
    public PipeType type;

    public void Action()
    {
        type = PipeType.Up;
        if (type == PipeType.Up)
        {
            LevelManager.Instance.HideBG();
        }
        else
        {
            LevelManager.Instance.ShowBG();
        }
        Mario.Instance.character.transform.position = point.position;
        MarioCamera.Instance.SetMarioPosition(point.position);
    }
}
