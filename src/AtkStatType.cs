/// <summary>
/// Three attack stat kinds, valued 0 to 2; Field is the default.
/// </summary>
public enum AtkStatType
{
    Field,
    Pvp,
    Passive
}
