/// <summary>
/// Names the two kinds of skill, buff and deal.
/// </summary>
public enum skill_type
{
    buff,
    deal
}
