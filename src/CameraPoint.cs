/*
 * Action moves the Mario camera to the assigned point's world position.
 */
using Rooster;
using UnityEngine;

public class CameraPoint : MonoBase
{
    public Transform point;

    public void Action()
    {
        MarioCamera.Instance.SetMarioPosition(point.position);
    }
}
