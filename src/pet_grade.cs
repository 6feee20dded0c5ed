/// <summary>
/// normal is 0 and the default; rare is 1.
/// </summary>
public enum pet_grade
{
    normal,
    rare
}
