public enum EPerkType
{
    // index into PerkSuperManager.perk_mgr and its save keys; None (0) is the default
    None,
    Global,
    Rage,
    Execute,
    SoulCrit,
    Shadow,
    DuelBlade,
    Carve,
    Enhance,
    Awake
}
