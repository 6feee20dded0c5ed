/// <summary>
/// Five members valued 0 to 4; none is 0 and so the default.
/// </summary>
public enum language_type
{
    none,
    main,
    job,
    helper,
    option
}
