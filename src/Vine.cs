using Rooster;
using UnityEngine;

public class Vine : MonoBase
{
    public Transform point;
    public PipeType type;

    public void Action()
    {
        // The type is forced to Up, so the background is always hidden and ShowBG never runs.
        type = PipeType.Up;
        if (type == PipeType.Up)
        {
            SingletonGame<LevelManager>.Instance.HideBG();
        }
        else
        {
            SingletonGame<LevelManager>.Instance.ShowBG();
        }
        // Player and camera move together so the view doesn't lag behind the teleport.
        SingletonGame<Mario>.Instance.character.transform.position = point.position;
        SingletonGame<MarioCamera>.Instance.SetMarioPosition(point.position);
    }
}
