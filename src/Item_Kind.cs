/// <summary>
/// No named members are declared, so its default value is 0.
/// </summary>
public enum Item_Kind
{
}
