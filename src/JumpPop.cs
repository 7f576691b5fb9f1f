/*
 * A springboard item. Action plays its animation and forces Mario to jump with the jump value. The
 * hasAction flag blocks repeat triggers for 0.1 seconds.
 */
using System;
using Rooster;
using UnityEngine;

public class JumpPop : BaseItem
{
    public float jump;

    public void Action()
    {
        if (hasAction)
            return;

        hasAction = true;
        Run.After(0.1f, () => { hasAction = false; });
        anim.Play();
        Mario.Instance.character.DefaultAirMovement.DoOverridenJump(jump);
    }
}
