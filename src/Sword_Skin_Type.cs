public enum Sword_Skin_Type
{
    // saved as int under current_sword_skin_type (0, 1, 2)
    none,
    rift,
    epic
}
