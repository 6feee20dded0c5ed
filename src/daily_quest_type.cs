/// <summary>
/// Has no named members, so a field of it starts at 0.
/// </summary>
public enum daily_quest_type
{
}
