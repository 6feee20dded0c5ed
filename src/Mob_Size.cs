/// <summary>
/// A monster's size, as the small, medium and big monster quests count it.
/// </summary>
public enum Mob_Size
{
    small,
    medium,
    big
}
