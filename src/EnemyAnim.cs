using System;

/// <summary>
/// Enemy animation name
/// </summary>
[Serializable]
public class EnemyAnim {
    /// <summary>
    /// Each field holds the name of a sprite animation clip, which is compared with the clip that
    /// is playing.
    /// </summary>
    public string idle;
    public string attack;
    public string walk;
    public string death;
    public string defense;
}
