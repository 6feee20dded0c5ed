/// <summary>
/// Three gacha kinds valued 0 to 2; normal is the default.
/// </summary>
public enum EGachaType
{
    normal,
    bonus,
    normalx5
}
