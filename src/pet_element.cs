/// <summary>
/// fire, water and earth are valued 0, 1 and 2; fire is the default.
/// </summary>
public enum pet_element
{
    fire,
    water,
    earth
}
