/*
 * Holds a target point, a PipeType and a world number, with no behaviour of its own.
 */
using Rooster;
using UnityEngine;

public class PipeDown : MonoBase
{
    public Transform point;
    public PipeType type;

    public int world;
}
