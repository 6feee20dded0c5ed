/// <summary>
/// Three game events valued 0 to 2; OnDashAtkNotExecute is the default.
/// </summary>
public enum GameEventType
{
    OnDashAtkNotExecute,
    OnStageJump,
    OnAtkSkill
}
