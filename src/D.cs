/*
 * Holds a single static flag, DRAW_CICLE, which can be changed at runtime and starts as true.
 */
using UnityEngine;

public class D
{

    public static bool DRAW_CICLE = true;
}
