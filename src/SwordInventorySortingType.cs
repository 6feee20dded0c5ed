public enum SwordInventorySortingType
{
    // dropdown option order in EpicSwordUISystem (count, upgrade, kind, level)
    HonCountAscending,
    UpgradeAscending,
    RankAscending,
    LevelAscending
}
