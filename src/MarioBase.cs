/*
 * An empty MonoBase subclass that adds no members of its own.
 */
using Rooster;

public class MarioBase : MonoBase
{
}
