/*
 * Keeps a saved, capped count of special reward-monster appearances. During a boss fight below the
 * highest reached level it may swap in that monster. After the monster is beaten, it grants either
 * resource points or stage points.
 */
using Keiwando.BigInteger;
using UnityEngine;

public class EventMonsterManager : MonoBehaviour
{
    [HideInInspector]
    public string event_mob_appear_count_savename;

    public int event_mob_appear_count_max;
    public  int event_mob_appear_count;
    int event_mob_appear_chance;

    public BigInteger current_reward_rp;
    public int current_reward_sp;

    GameManager gm;

    private void Awake()
    {
        gm = GameManager.instance;

        event_mob_appear_count_savename = "event_mob_appear_count";
        event_mob_appear_count_max = 10;
        event_mob_appear_chance = 0;
        
        // Restores the saved count, with 0 as the fallback, so the save name must be set first.
        gm.Load_Int_v2(ref event_mob_appear_count_savename, ref event_mob_appear_count, 0);
    }

    public void Count_Event_Mob_Appear()
    {
        if (event_mob_appear_count >= event_mob_appear_count_max)
            return;

        if(gm.sm.monster_lv >= gm.sm.highest_lv)
            return;

        if (!gm.sm.mob.is_boss)
            return;

        // The integer overload returns 0 to 99, so with a chance of 0 the test passes only on 0, a
        // 1-in-100 roll.
        float random_float = Random.Range(0, 100);

        if (random_float <= event_mob_appear_chance)
        {
            event_mob_appear_count++;
            // Saves at once, so the cap of 10 carries over after a restart.
            PlayerPrefs.SetInt(event_mob_appear_count_savename, event_mob_appear_count);

            gm.sm.current_mob = mob_list.mimic_rp;
            gm.sm.mob_data.Chance_Mob_Data(gm.sm.current_mob, gm.sm.mob.m_ani);
            gm.sm.mob.img.transform.localScale = new Vector3(4, 4, 1);
            gm.sm.mob.txt_name.text = string.Format("{0}", gm.sm.mob.mob_name);
        }
    }

    public void Get_Reward()
    {
        if (gm.sm.mob.kind == mob_list.mimic_rp)
        {
            // Returns 0 or 1, choosing one of the two rewards evenly.
            int result = Random.Range(0, 2);

            switch(result)
            {
                case 0:
                    // Grants a third of the accumulated value for the highest level.
                    gm.Count_Rp_Reward(new BigInteger(gm.ep.data_rp[gm.sm.highest_lv].rp_acc) / 3);

                    current_reward_rp = gm.result_rp;
                    gm.rm.rp += current_reward_rp;

                    gm.Effect_Get_Item("rp", null);
                    break;
                case 1:
                    current_reward_sp = 300;
                    gm.stage_point_mgr.stage_point += current_reward_sp;

                    gm.Effect_Get_Item("stage_point", null);
                    break;
            }
        }
    }

    /// <summary>
    /// Zeroing and saving the count lets the monster appear again.
    /// </summary>
    public void Reset_Event_Mob_Appear_Count()
    {
        event_mob_appear_count = 0;
        PlayerPrefs.SetInt(event_mob_appear_count_savename, event_mob_appear_count);
    }
}
