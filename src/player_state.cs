/// <summary>
/// Monster.Dead sets the player to move after a kill; battle is 0 and the default.
/// </summary>
public enum player_state
{
    battle,
    move,
    idle,
    none,
    stop
}
