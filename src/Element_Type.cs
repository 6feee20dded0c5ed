/// <summary>
/// Declares no named members, so a variable of it holds 0 by default.
/// </summary>
public enum Element_Type
{
}
