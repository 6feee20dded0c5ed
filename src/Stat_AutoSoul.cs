/*
 * Sells levels of an automatic soul income for gm.soul and runs a coroutine that keeps adding
 * gm.autosoul to gm.soul. Awake loads the level and sets active_counter before the first Refresh,
 * so gm.Count_AutoSoul runs at once; it then starts the loop, which Stop_Auto_Soul ends. LvUp buys
 * one level and LvUp_Max buys as many as gm.soul allows; both save the level and refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Purchasing;
using UnityEngine.Networking;
using Newtonsoft.Json.Linq;
using Keiwando.BigInteger;

[Serializable]
public class Stat_AutoSoul : StatManager
{
    public GameObject obj_buy_max;
    public Int32 autosoul_amount;
    public float autosoul_time;
    private string lvup_cost_name;
    private BigInteger lvup_cost;
    private BigInteger max_lvup_cost;
    IEnumerator Cor_Current_AutoSoul;
 
    private void Awake()
    {
        gm = GameManager.instance;
        max_lv = 999;
        autosoul_amount = 10;
        autosoul_time = 1f;

        gm.Language_Changer(gm.ep.language_data_main_slave_training_name, 1, ref item_name);
        gm.Language_Changer(gm.ep.language_data_main_slave_training_info, 1, ref item_info);
        Load();

        active_counter = true;
        Refresh();
        Cor_Current_AutoSoul = Cor_AutoSoul();
        StartCoroutine(Cor_Current_AutoSoul);
    }

    public override void Refresh() {
        if(active_counter == true)
            gm.Count_AutoSoul();

        // This row is read even at max_lv, so data_auto_soul needs an entry at index 999.
        lvup_cost = new BigInteger(gm.ep.data_auto_soul[lv].auto_soul_cost);
        gm.nc.Changer("Lv +1\n", lvup_cost, menu.txt_cost);
        menu.txt_head.text = "Lv " + lv + " " + item_name;
        gm.nc.Changer(item_info + " +", gm.autosoul, menu.txt_info);
        if (lv >= max_lv) 
            menu.txt_cost.text = "MAX";
    }

    public override void LvUp()
    {
        if (lv < max_lv && gm.soul >= lvup_cost)
        {
            gm.soul -= lvup_cost;
            lv++;
            PlayerPrefs.SetInt(savename, lv);
            Refresh();
            // Turning the object off and then on makes Unity run its OnDisable and OnEnable again.
            obj_buy_max.SetActive(false);
            obj_buy_max.SetActive(true);
            Buy_Sound();
        }
    }

    public void LvUp_Max()
    {
        int count = 0;
        obj_buy_max.SetActive(false);
        if (lv < max_lv)
        {
            // The cost is reread from the table after each level, so each pass pays that level's
            // price. The level is saved once, after the loop.
            while (gm.soul >= lvup_cost && lv < max_lv)
            {
                gm.soul -= lvup_cost;
                lv++;
                lvup_cost = new BigInteger(gm.ep.data_auto_soul[lv].auto_soul_cost);
                count++;
            }
            PlayerPrefs.SetInt(savename, lv);
            Refresh();
            Buy_Sound();
        }
    }

    IEnumerator Cor_AutoSoul()
    {
        for(;;)
        {
            // The interval scales with gm.time_mult: with a value of 0.5 the income arrives every
            // half second.
            yield return new WaitForSeconds(autosoul_time * gm.time_mult);
            gm.soul += gm.autosoul;
        }
    }

    public void Stop_Auto_Soul() {
        if (Cor_Current_AutoSoul != null)
            StopCoroutine(Cor_Current_AutoSoul);
    }
}
