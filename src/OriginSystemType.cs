/// <summary>
/// Four members valued 0 to 3, each named with the EpicSword_ prefix.
/// </summary>
public enum OriginSystemType
{
    EpicSword_EquipSword,
    EpicSword_Passive,
    EpicSword_EquipSwordPerk,
    EpicSword_EquipSwordPerkBuff
}
