public enum skill_State
{
    // ready first: Perk_DuelBlade.riftBladeState starts at the default value
    ready,
    run,
    cool
}
