/*
 * Base class for traps that caches the object's tk2d sprite animator during Awake for subclasses.
 */
using Rooster;

public class BaseTrap : MonoBase
{
    protected tk2dSpriteAnimator anim;

    public override void Awake()
    {
        base.Awake();
        anim = GetComponent<tk2dSpriteAnimator>();
    }
}
