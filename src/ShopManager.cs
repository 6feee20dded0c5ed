/*
 * Runs ruby purchases for rift tickets, rp dungeon tickets and soul-giving sand watches. Each Ask_
 * method opens a confirm dialog through gm.mm with the matching Buy_ method as callback, and that
 * method closes the dialog, checks tickets or rubies, and applies the purchase. The rp ticket
 * purchase count is limited to 0–5 and saved in PlayerPrefs. Sand watch rewards are sized in
 * SandWatch_Setting, computed in SandWatch_Refresh and paid out in Buy_SandWatch, so they must run
 * in that order.
 */
using UnityEngine;
using LitJson;
using UnityEngine.Networking;
using Keiwando.BigInteger;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShopManager : MonoBehaviour
{
    public Item[] sandwatch;
    public string[] data_sandwatch_name;
    public int[] data_sandwatch_cost;
    public int[] data_sandwatch_kill;

    /// <summary>
    /// Soul reward for each sand watch, indexed like sandwatch; filled only by SandWatch_Refresh.
    /// </summary>
    BigInteger[] sandwatch_reward;

    public int current_sandwatch_num { get; set; }

    public Shop_Items[] data_rift_pack;
    public Shop_Items[] data_rp_pack;


    GameManager gm;

    public Text txt_rp_ticket_buy_count;
    public string rp_ticket_buy_count_savename;
    public int rp_ticket_buy_count_max;
    /// <summary>
    /// Backing field for rp_ticket_buy_count; set it through the property so it is clamped and
    /// saved.
    /// </summary>
    int _rp_ticket_buy_count;

    private void Awake()
    {
        gm = GameManager.instance;

        rp_ticket_buy_count_savename = "rp_ticket_buy_count";
        rp_ticket_buy_count_max = 5;
        // A first run starts with the full 5 purchases.
        if (!PlayerPrefs.HasKey(rp_ticket_buy_count_savename))
        {
            PlayerPrefs.SetInt(rp_ticket_buy_count_savename, 5);
        }
        // Assigning through the property clamps the value, writes it back and updates the label,
        // so txt_rp_ticket_buy_count must be assigned before Awake.
        rp_ticket_buy_count = PlayerPrefs.GetInt(rp_ticket_buy_count_savename);
        Refresh_rp_ticket_buy_count();

        SandWatch_Setting();
    }

    public void Ask_Buy_Rift_Ticket(){
        gm.mm.Open_Buy_Message(buy_message_type.buy, "rift_ticket", gm.lm.rift_ticket, "ruby", gm.rift_mgr.rift_ticket_cost, Buy_Rift_Ticket);
    }

    public void Buy_Rift_Ticket(){
        gm.Close_Buy_Message();
        // A full ticket pool blocks the purchase before rubies are checked.
        if (gm.rift_mgr.rift_ticket >= gm.rift_mgr.rift_ticket_max){
            gm.mm.Pop_Message(gm.lm.ticket_full);
        }
        else if (gm.ruby >= gm.rift_mgr.rift_ticket_cost){
            gm.ruby -= gm.rift_mgr.rift_ticket_cost;
            Buy_Rift_Ticket_Behaviour();
        }
    }

    public void Buy_Rift_Ticket_Behaviour(){
        // Each purchase adds a fixed 5 tickets, whatever rift_ticket_max is.
        gm.rift_mgr.rift_ticket += 5;
        gm.Play_SoundEff("Buy");
        gm.mm.Get_Message(3f, "Icon/rift_ticket", "+5");
    }

    public int rp_ticket_buy_count{
        get { return _rp_ticket_buy_count; }
        set {
            // The clamp uses a literal 5 rather than rp_ticket_buy_count_max, so both must be
            // changed together.
            _rp_ticket_buy_count = Mathf.Clamp(value, 0, 5);
            Refresh_rp_ticket_buy_count();
        }
    }
    public void Refresh_rp_ticket_buy_count(){
        PlayerPrefs.SetInt(rp_ticket_buy_count_savename, rp_ticket_buy_count);
        txt_rp_ticket_buy_count.text = string.Format("{0} / {1}", rp_ticket_buy_count, rp_ticket_buy_count_max);
    }

    public void Ask_Buy_Rp_Dun_Ticket()
    {
        gm.mm.Open_Buy_Message(buy_message_type.buy, "rp_ticket", gm.lm.essense_ticket, "ruby", gm.rp_dun_mgr.rp_ticket_cost, Buy_Rp_Dun_Ticket);
    }
    public void Buy_Rp_Dun_Ticket(){
        gm.Close_Buy_Message();
        if (gm.rp_dun_mgr.rp_ticket >= gm.rp_dun_mgr.rp_ticket_max){
            gm.mm.Pop_Message(gm.lm.ticket_full);
        }
        else if (gm.ruby >= gm.rp_dun_mgr.rp_ticket_cost){
            // A purchase also needs a remaining purchase count; at 0, rubies are not taken and no
            // message is shown.
            if (rp_ticket_buy_count > 0){
                gm.ruby -= gm.rp_dun_mgr.rp_ticket_cost;
                gm.rp_dun_mgr.rp_ticket += 5;
                rp_ticket_buy_count--;
                gm.Play_SoundEff("Buy");
                gm.mm.Get_Message(3f, "Icon/rp_ticket", "+5");
            }
        }
        else {
            gm.mm.Pop_Message(gm.lm.not_enough_ruby);
        }
    }

    public void SandWatch_Setting(){
        // Only sizes the reward array; the values stay unset until SandWatch_Refresh runs.
        sandwatch_reward = new BigInteger[sandwatch.Length];
        for (int i = 0; i < sandwatch.Length; i++)
        {
            sandwatch[i].txt_cost.text = string.Format("{0}", data_sandwatch_cost[i]);
        }
    }

    BigInteger drop_soul;
    /// <summary>
    /// Bases the reward on the unbuffed soul drop of the current mob. A named boss divides it by 50
    /// and any other boss by 20, then each watch multiplies by its kill count; for example, a drop
    /// of 1000 on a named boss gives 20 per kill.
    /// </summary>
    public void SandWatch_Refresh()
    {
        gm.Count_Drop_Soul();
        drop_soul = gm.no_buffed_drop_soul;
        if(gm.player.mob.is_boss){
            if(gm.player.mob.named){
                drop_soul /= 50;
            }else{
                drop_soul /= 20;
            }
        }

        for (int i = 0; i < sandwatch.Length; i++) {
            sandwatch_reward[i] = drop_soul * data_sandwatch_kill[i];
        }

        // Only the first two watches have info text, using entries 3 and 4 of the shop info
        // language data.
        gm.Language_Changer(gm.ep.ld_shop_usable_info,3, ref str_info);
        sandwatch[0].txt_info.text = string.Format("{0}\n{1}", str_info, gm.bigIntStringfier.ConverToAbridgedStr(sandwatch_reward[0]));
        gm.Language_Changer(gm.ep.ld_shop_usable_info, 4, ref str_info);
        sandwatch[1].txt_info.text = string.Format("{0}\n{1}", str_info, gm.bigIntStringfier.ConverToAbridgedStr(sandwatch_reward[1]));
    }

    public string str_info;
    public void Ask_Buy_SandWatch()
    {
        // Only numbers 0 and 1 open a dialog; any other value does nothing.
        switch (current_sandwatch_num)
        {
            case 0:
                gm.mm.Open_Buy_Message(buy_message_type.buy, "sand_watch_" + current_sandwatch_num, gm.lm.sand_watch_1, "ruby", data_sandwatch_cost[current_sandwatch_num], Buy_SandWatch);
                break;
            case 1:
                gm.mm.Open_Buy_Message(buy_message_type.buy, "sand_watch_" + current_sandwatch_num, gm.lm.sand_watch_2, "ruby", data_sandwatch_cost[current_sandwatch_num], Buy_SandWatch);
                break;
        }
    }

    public void Buy_SandWatch()
    {
        gm.Close_Buy_Message();
        // Pays out the reward from the last SandWatch_Refresh, not a value computed at purchase
        // time.
        if (gm.ruby >= data_sandwatch_cost[current_sandwatch_num] ){
            gm.ruby -= data_sandwatch_cost[current_sandwatch_num];
            gm.soul += sandwatch_reward[current_sandwatch_num];
            gm.mm.Get_Message(3f, "Icon/soul", null);
            gm.mm.txt_get_msg_info.text = string.Format("+{0}", gm.bigIntStringfier.ConverToAbridgedStr(sandwatch_reward[current_sandwatch_num]));
            gm.Play_SoundEff("Cash");
        }else{
            Manager.Messaging(gm.lm.not_enough_ruby);
        }
    }
}
