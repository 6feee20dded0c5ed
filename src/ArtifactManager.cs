/*
 * Localizes the name and info of each artifact by its array index at Awake, then sums their levels
 * into total_lv.
 */
using UnityEngine;

//Artifact는 '유물'이다.
public class ArtifactManager : MonoBehaviour {

    public StatManager[] arti;

    GameManager gm;

    public int total_lv;

    public void Awake()
    {
        gm = GameManager.instance;
        for (int i = 0; i < arti.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_arti_name, i, ref arti[i].item_name);
            gm.Language_Changer(gm.ep.ld_arti_info, i, ref arti[i].item_info);
        }
        Count_Total_Arti_Lv();
    }

    /// <summary>
    /// total_lv is only a snapshot, so call this again after any artifact level changes.
    /// </summary>
    public void Count_Total_Arti_Lv()
    {
        total_lv = 0;
        for (int i = 0; i < arti.Length; i++)
        {
            total_lv += arti[i].lv;
        }
    }
}
