/// <summary>
/// Five player animation parts numbered 0 to 4, with Body as the default.
/// </summary>
public enum EPlayerAnimPartType
{
    Body,
    Helemt,
    Back,
    Sword,
    Sword_Sub
}
