/// <summary>
/// Five skin kinds, from helmet as 0 through sword as 4.
/// </summary>
public enum Skin_Type
{
    helmet,
    costume,
    back,
    effect,
    sword
}
