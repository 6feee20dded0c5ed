/// <summary>
/// none is 0 and so the default; the other three are 1 to 3.
/// </summary>
public enum BotCheckerType
{
    none,
    rebirth,
    ruby_fly,
    mail
}
