/// <summary>
/// Holds one sword sheet row as strings; sword_chance must parse as an integer weight, and
/// sword_name labels the odds list.
/// </summary>
[System.Serializable]
public class EpicSwordInfo
{
    public string sword_num;
    public string sword_id;
    public string sword_img;
    public string sword_name;
    public string sword_rank;
    public string sword_perk_1;
    public string sword_perk_2;
    public string sword_perk_3;
    public string sword_perk_4;
    public string sword_chance;
    public string sword_story;
}
