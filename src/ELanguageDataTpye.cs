/// <summary>
/// Two values: global is 0 and the default, epicSword is 1.
/// </summary>
public enum ELanguageDataTpye
{
    global,
    epicSword
}
