public enum relic_grade
{
    // saved grade numbers 1..7 (Relic.Refresh); (int) - 1 is a row of the grade sheet
    normal = 1,
    magic,
    rare,
    unique,
    legend,
    epic,
    ultimate
}
