public enum Helper_Melee
{
    // index into HelperManager.helper (helper[n] holds HelperSkill_Melee_n)
    helper_4 = 4
}
