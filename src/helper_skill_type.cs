/// <summary>
/// A single member, buff, valued 0 and so the default.
/// </summary>
public enum helper_skill_type
{
    buff
}
