public enum epicSwordDictionaryEnum
{
    // row index into the epicsword language sheet
    갯수,
    강화,
    종류,
    레벨,
    포인트초기화,
    숙련도,
    남은포인트,
    레벨업,
    공격력,
    패시브,
    장착해제,
    강화단계,
    제한레벨
}
