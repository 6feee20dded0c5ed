/*
 * Swordsmanship upgrade paid for in gm.soul. Each level's price is read as a digit string from the
 * soul data table, reduced by a summed discount percentage and passed through StatValidater. LvUp
 * buys one level, and LvUp_Max keeps buying while soul covers the recomputed price. SkipLevelUp
 * first jumps the level forward when soul has far more digits than the current price. Refresh
 * publishes the level to GameManager, updates the texts and the stored highest level, and
 * refreshes attack power once active_counter is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Keiwando.BigInteger;

public class Stat_Swordsmanship : StatManager
{
    public GameObject win_LvUpLoading, obj_buy_max;
    public int sword_lv_amount;
    public int highest_lv;
    public string highest_lv_savename;

    string lvup_cost_name;
    public BigInteger lvup_cost;
    BigInteger max_lvup_cost;
    List<zip_data_soul> ep;
    public string added_cost;

    int discountAmount = 0;

    public int targetLv;
    public int soulLength;
    public int targetLvLength;
    public int targetLvLengthFinal;

    List<BigInteger> dataCost = new List<BigInteger>();

    

    /// <summary>
    /// Refresh runs before active_counter is set, so this first refresh updates only the texts and
    /// the cost, not the dependent power systems.
    /// </summary>
    void Awake()
    {
        gm = GameManager.instance;
        max_lv = 30000;
        sword_lv_amount = 10;
        added_cost = "0000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000000";
        highest_lv_savename = "highest_swordsmanship_lv";

        gm.Language_Changer(gm.ep.language_data_main_slave_training_name, 0, ref item_name);
        gm.Language_Changer(gm.ep.language_data_main_slave_training_info, 0, ref item_info);

        ep = gm.ep.list_zip_data_soul;
        Load_Data();
        Refresh();
        active_counter = true;

        win_LvUpLoading.transform.GetChild(2).GetComponent<Text>().text = string.Format("{0} {1}...", item_name, gm.lm.training);
    }

    /// <summary>
    /// Reads the first max_lv rows, so list_zip_data_soul needs at least that many entries.
    /// </summary>
    void Setting()
    {
        for (int i = 0; i < max_lv; i++)
        {            
            dataCost.Add(new BigInteger(gm.ep.list_zip_data_soul[i].sword_lvup_cost));
        }
    }

    public void Load_Data()
    {
        
        Load(1);
        highest_lv = gm.Load_Int_v3(highest_lv_savename, 1);
    }

    public override void Refresh()
    {
        gm.swordsmanship_lv = lv;
        Count_Cost();
        
        menu.txt_cost.text = string.Format("Lv +1\n{0}", gm.bigIntStringfier.ConverToAbridgedStr(lvup_cost));
        menu.txt_head.text = string.Format("Lv {0} {1}", lv, item_name);

        // The stored highest level is only ever raised, so it stays in place when the current
        // level is lower.
        if(lv > PlayerPrefs.GetInt(highest_lv_savename))
        {
            PlayerPrefs.SetInt(highest_lv_savename, lv);
            highest_lv = PlayerPrefs.GetInt(highest_lv_savename);
        }

        gm.info.info_swordsmanship_lv.text = string.Format("{0:N0}", highest_lv);


        if (lv >= max_lv)
        {
            menu.txt_cost.text = "MAX";
        }

        if (active_counter)
        {
            
            gm.arti_slavepower.Refresh();
            gm.Count_Attack_Power();
        }
    }

    public override void LvUp()
    {
        if (lv < max_lv && gm.soul >= lvup_cost)
        {
            gm.soul -= lvup_cost;
            lv++;
            PlayerPrefs.SetInt(savename, lv);
            Refresh();

            // Turning the object off and back on makes Unity run its disable and enable handling
            // again on each purchase.
            obj_buy_max.SetActive(false);
            obj_buy_max.SetActive(true);

            Buy_Sound();
        }
    }

    public void LvUp_Max()
    {
        obj_buy_max.SetActive(true);

        if (lv < max_lv)
        {
            // Count_Cost runs after each purchase so the next check uses the new level's price. It
            // reads ep[lv] even when lv has just reached max_lv, so the table needs a row at that
            // index. PlayerPrefs and Refresh run once, after the loop.
            while (gm.soul >= lvup_cost && lv < max_lv)
            {
                gm.soul -= lvup_cost;
                lv++;
                Count_Cost();
            }
            PlayerPrefs.SetInt(savename, lv);
            Refresh();

            Buy_Sound();

            obj_buy_max.SetActive(false);
        }
    }

    /// <summary>
    /// 강화 비용을 계산 하는 메서드 입니다.
    /// </summary>
    private void Count_Cost()
    {  
        lvup_cost_name = ep[lv].sword_lvup_cost;
        lvup_cost = new BigInteger(lvup_cost_name);
        discountAmount = 0;

        #region 할인금액 연산
        if (gm.jobkind_str.item[3].lv > 0)
        {
            discountAmount += gm.ep.data_job[gm.jobkind_str.item[3].lv].job_str_3;
        }

        if (gm.melee_helper_mgr.helper[1].grade > 0)
        {
            discountAmount += gm.melee_helper_mgr.helper[1].global_skill;
        }
        
        if( gm.perkSuperMgr.IsPerkActive(EPerkType.Global, 4))
        {
            discountAmount += gm.perkSuperMgr.GetAmount<int>(EPerkType.Global, 4);
        }

        // The three sources are added as plain percentage points, and the price drops by whatever
        // gm.nc leaves in percent_answer for this cost and total.
        if(discountAmount > 0)
        {
            gm.nc.Percent_Counter(lvup_cost, 1, discountAmount);
            lvup_cost -= gm.nc.percent_answer;
        }
        #endregion
        lvup_cost = StatValidater.Instance.GetValidatedResult(StatType.Field_SwordmanShip_Cost, lvup_cost);
    }    

    /// <summary>
    /// 강제 레벨 업을 시행하는 메서드. 원래 비용 or Max 단계 비용이 살인 자금을 넘는 경우 에 돌입 했을때 사용.
    /// </summary>
    public void SkipLevelUp()
    {
        // Soul is measured by its count of decimal digits, and a jump is considered only above 20
        // digits.
        soulLength = gm.soul.ToString().Length;

        if (soulLength > 20)
        {
            if ((ep[lv].sword_lvup_cost).Length < soulLength)//현재 레벨업 필요 가격 길이보다 살인 자명 길이가 더 크다면 : 레벨 스킵 입력, 아니면 그냥 맥스
            {
                for (int i = lv; i < max_lv; i++)//현재 레벨 부터 최대 단계가 되기 전 까지 반복하면서 현재 살인 자금과 
                {
                    // Finds the first level at or after lv whose price has at least soulLength
                    // minus 10 digits; with 30 digits of soul, that is the first price of 20
                    // digits or more. The level is set to the one before it without spending soul,
                    // and LvUp_Max then buys from there. If the first match is lv itself, nothing
                    // is skipped.
                    if ((ep[i].sword_lvup_cost).Length >= soulLength - 10)//살인 자금이 몇 레벨업 필요 비용길이보다 크거나 같다면
                    {
                        if (i > lv)//그 AND, 반복문이 돌면서 발견한 레벨이 현재 레벨보다 크다면
                        {
                            targetLv = i - 1; //타겟 레벨은 한 단계 전 단계 이고
                            targetLvLength = ep[i].sword_lvup_cost.Length;
                            targetLvLengthFinal = ep[i - 1].sword_lvup_cost.Length;
                            Debug.LogWarning("Active Skip/ Target Lv: " + targetLv);
                            lv = targetLv; //현재 레벨 = 타겟레벨 = 한 단계 전의 레벨, 이렇게 되면 한 단게전  == 코스트 길이 i - 1 < soul.length가 되므로, 레벨업 시켜도 문제 없다.
                            Count_Cost();
                            PlayerPrefs.SetInt(savename, lv);
                            Refresh();
                            break;
                        }
                        else
                        {
                            Debug.LogWarning(i + " :Not Enough TargetLevel, Stop Skip");
                            break; //타겟 레벨이 레벨과 같을 땐 스탑
                        }
                    }
                }

                LvUp_Max();
            }
            else
            {
                LvUp_Max();
            }
        }
        else
        {
            LvUp_Max();
        }
        LvUp_Max();
        win_LvUpLoading.SetActive(false);
    }

    /// <summary>
    /// The open loading window acts as a guard, so a second press while a skip is pending schedules
    /// nothing. Invoke waits 0.5 seconds of scaled game time.
    /// </summary>
    public void StartSkipLvUp()
    {
        if (!win_LvUpLoading.activeSelf)
        {
            win_LvUpLoading.SetActive(true);
            Invoke("SkipLevelUp", 0.5f);
        }
    }

    /// <summary>
    /// Uses the same delay as StartSkipLvUp but measures it in real time, so Time.timeScale does
    /// not affect it.
    /// </summary>
    IEnumerator CorReadyForSkipLvUp()
    {
        win_LvUpLoading.SetActive(true);
        yield return new WaitForSecondsRealtime(0.5f);
        SkipLevelUp();
    }
}
