/// <summary>
/// Three members, str, dex and wis, valued 0, 1 and 2; str is the default.
/// </summary>
public enum JobType
{
    str,
    dex,
    wis
}
