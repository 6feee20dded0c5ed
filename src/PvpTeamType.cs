/// <summary>
/// Player is 0 and so the default; Enemy is 1.
/// </summary>
public enum PvpTeamType
{
    Player,
    Enemy
}
