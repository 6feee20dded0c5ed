/// <summary>
/// A single member, crusader, which is 0 and the default value.
/// </summary>
public enum Helper_Class
{
    crusader
}
