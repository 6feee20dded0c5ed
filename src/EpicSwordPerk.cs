/// <summary>
/// Holds one perk's id, the sword it belongs to, its level, and its sheet info.
/// </summary>
public class EpicSwordPerk
{
    public string Id;
    public string SwordId;
    public int Level;
    public SwordPerkInfo Info;
}
