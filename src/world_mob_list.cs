using System;

/// <summary>
/// The kinds of monster that can appear in one world or dungeon, set in the Inspector.
/// </summary>
[Serializable]
public class world_mob_list
{
    public mob_list[] mob;
}
