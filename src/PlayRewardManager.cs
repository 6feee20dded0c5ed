/*
 * Holds the achievement rows. It fills each row's name and info from the language tables by array
 * index, and refreshes every row when the list opens.
 */
using UnityEngine;

public class PlayRewardManager : MonoBehaviour
{
    public PlayReward[] playreward;

    GameManager gm;

    void Awake()
    {
        gm = GameManager.instance;

        for (int i = 0; i < playreward.Length; i++)
        {
            gm.Language_Changer(gm.ep.ld_ach_name, i, ref playreward[i].item_name);
            gm.Language_Changer(gm.ep.ld_ach_info, i, ref playreward[i].item_info);
        }
    }

    public void Open()
    {
        for(int i = 0; i < playreward.Length; i++)
        {
            playreward[i].Refresh();
        }
    }
}
