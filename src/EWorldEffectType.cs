/// <summary>
/// Five world effect kinds numbered 0 to 4, with hammering as 0.
/// </summary>
public enum EWorldEffectType
{
    hammering,
    fireWork,
    lightPop,
    pop,
    square
}
