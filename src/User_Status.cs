/*
 * Gathers a snapshot of progress, currencies, item counts, purchase, gacha, equipped sword, relic
 * and tower dungeon data from many managers into one text line. Setting_User_Status writes each
 * value into a fixed slot of stat, 0 through 30, mostly as N0 numbers with group separators. It
 * then joins every entry as key:value / into the ref string. Keys are only read here, so stat must
 * already hold at least 31 entries with their keys set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserStatus : MonoBehaviour
{
    public GameManager gm;
    /// <summary>
    /// Slot order is fixed by the indexes in Setting_User_Status; entries past 30 keep whatever
    /// value they already had.
    /// </summary>
    public List<status> stat = new List<status>();

    //
    // SetStatus
    //
    public void Setting_User_Status(ref string status)
    {
        stat[0].value = gm.rm.txt_rp.text;
        stat[1].value = string.Format("{0:N0}", gm.stage_point_mgr.stage_point);
        stat[2].value = string.Format("{0:N0}", gm.exp);
        stat[3].value = string.Format("{0:N0}", gm.rift_mgr.rfp);
        stat[4].value = string.Format("{0:N0}", gm.bhm.bp);
        stat[5].value = string.Format("{0:N0}", gm.ultimate_stone);
        stat[6].value = string.Format("{0:N0}", gm.dr.daily_reward_count);
        stat[7].value = string.Format("{0:N0}", gm.food_mgr.food_material);
        stat[8].value = string.Format("{0:N0}", gm.stage_point_mgr.sp_boost);
        stat[9].value = string.Format("{0:N0}", gm.skill_mgr.current_skill.num);
        stat[10].value = string.Format("{0:N0}", gm.buff_skill_mgr.current_skill.num);
        stat[11].value = string.Format("{0:N0}", gm.melee_helper_mgr.current_helper_num);
        stat[12].value = string.Format("{0:N0}", gm.range_helper_mgr.current_helper_num);
        // N0 has no effect on a string argument, so this slot holds the perk type name unchanged.
        stat[13].value = string.Format("{0:N0}", gm.perkSuperMgr.current_perk_mgr.type.ToString());

        //Item
        stat[14].value = string.Format("{0:N0}", gm.buff_pwup.ea);
        stat[15].value = string.Format("{0:N0}", gm.buff_tm100.ea);
        stat[16].value = string.Format("{0:N0}", gm.buff_atkspeed.ea);
        stat[17].value = string.Format("{0:N0}", MonthCheck.instance.monthlySpendCash);
        stat[18].value = string.Format("{0}", gm.cash_mgr.lastestOrderId);
        stat[19].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.normalGacha);
        stat[20].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.bonusGachaPoint);
        stat[21].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.gachaX1UseCount);
        stat[22].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.gachaX5UseCount);
        stat[23].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.bonusGachaUseCount);


        if(EpicSwordManager.instance.GetEquippedSword() != null)
        {
            // With upgrade count 3 and level 10, this reads +3 <Id> Lv10.
            stat[24].value = "+" + EpicSwordManager.instance.GetEquippedSword().UpgradeCount + " " + EpicSwordManager.instance.GetEquippedSword().Id + " Lv" + EpicSwordManager.instance.GetEquippedSword().Level;
        }else{
            stat[24].value = "None";
        }

        stat[25].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.sGradeHonGetCount);
        stat[26].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.aGradeHonGetCount);
        stat[27].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.bGradeHonGetCount);
        stat[28].value = string.Format("{0:N0}", EpicSwordGachaManager.instance.cGradeHonGetCount);

        // Cleared first so the relics are rebuilt on each call; += on null starts from an empty
        // string.
        stat[29].value = null;
        if (gm.rm.relic.Length > 0)
        {
            for (int i = 0; i < gm.rm.relic.Length; i++)
            {
                // Relics in any other state add nothing; one empty relic and one level-2 relic
                // give EMPTY/+2<type>/.
                switch (gm.rm.relic[i].rs)
                {
                    case relic_state.empty: stat[29].value += string.Format("EMPTY/"); break;
                    case relic_state.have: stat[29].value += string.Format("+{0}{1}/", gm.rm.relic[i].lv, gm.rm.relic[i].rt.ToString()); break;
                }
            }
        }

        #region TowerDungeon Info
        // GetInt returns 0 for a key that was never saved, so an unplayed tower reports zero
        // counts.
        int enterCount = PlayerPrefs.GetInt(TowerDungeonManager.instance.ENTER_COUNT_SAVENAME);
        int clearCount = PlayerPrefs.GetInt(TowerDungeonManager.instance.CLEAR_COUNT_SAVENAME);
        int clearRewardCount = PlayerPrefs.GetInt(TowerDungeonManager.instance.CLEAR_REWARD_GET_COUNT_SAVENAME);
        int repeatRewardCount = PlayerPrefs.GetInt(TowerDungeonManager.instance.REPEAT_REWARD_GET_COUNT_SAVENAME);
        stat[30].value = string.Format("EnterCount:{0} / ClearCount:{1} / ClearReward:{2} / RepeatReward:{3} / Floor:{4}-{5}",
            enterCount, clearCount, clearRewardCount, repeatRewardCount, TowerDungeonManager.instance.grade, TowerDungeonManager.instance.highestFloor);
        #endregion

        // Every entry, the last one included, adds a " / " separator, so the result ends with it.
        status = null;

        for (int i = 0; i < stat.Count; i++)
        {
            status += stat[i].key + ":" + stat[i].value + " / ";
        }
    }
}

/// <summary>
/// Serializable so that Unity can store and edit the pairs in the stat list.
/// </summary>
[System.Serializable]
public class status
{
    public string key;
    public string value;
}
