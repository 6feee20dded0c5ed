public enum EpicSwordRankType
{
    // index of the grade arrays {s, a, b, c}; a lower value is a better rank
    S,
    A,
    B,
    C
}
