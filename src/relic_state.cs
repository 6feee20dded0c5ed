/// <summary>
/// empty is 0, so a fresh value is empty; have is 1 and locked is 2.
/// </summary>
public enum relic_state
{
    empty,
    have,
    locked
}
