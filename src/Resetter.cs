/*
 * Puts the game back in a starting layout. It closes windows, places the player and the first two
 * Monster entries in mob at fixed positions, clears their flags, and moves floor blocks and walls
 * back to their stored origins. It then calls the Load, Refresh and Setting methods of the other
 * managers. Last, it restarts the loading-door coroutine, which hides a child of the door window
 * and, after a scaled one-second wait, fires the open trigger on both door animators.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Resetter : MonoBehaviour
{
    public Monster[] mob;
    GameManager gm;

    IEnumerator Cor_Current_Door_Action;

    private void Awake()
    {
        gm = GameManager.instance;
    }

    public void Reset()
    {
        gm.mm.Close_All_Window();

        gm.player.transform.position = new Vector3(0f, 0f, 0f);
        // mob needs at least two elements: index 0 becomes the active monster and index 1 the
        // waiting one; with fewer, these lines throw IndexOutOfRangeException.
        gm.player.mob = mob[0];
        gm.player.wait_mob = mob[1];
        // The active monster stands 2.5 units right of the player at the origin and the waiting
        // one 12 units right; both images get the same -3.8 vertical offset.
        gm.player.mob.transform.position = new Vector3(2.5f, 0f, 0f);
        gm.player.wait_mob.transform.position = new Vector3(12f, 0f, 0f);
        gm.player.mob.img.transform.localPosition = new Vector3(0f, -3.8f, 0f);
        gm.player.wait_mob.img.transform.localPosition = new Vector3(0f, -3.8f, 0f);
        gm.player.mob.txt_boss_time.gameObject.SetActive(false);
        // Every entry in mob, not just the two assigned above, is reactivated and reset to a
        // small, non-boss, non-named state at scale 1.
        for (int i = 0; i < mob.Length; i++)
        {
            mob[i].gameObject.SetActive(true);
            mob[i].god = false;
            mob[i].is_boss = false;
            mob[i].is_rift_boss = false;
            mob[i].low_hp = false;
            mob[i].named = false;
            mob[i].size = Mob_Size.small;
            mob[i].img.transform.localScale = new Vector3(1f, 1f, 1f);
        }

        for (int i = 0; i < gm.bm.floor_block.Length; i++)
        {

            // floor_pos_origin and wall_pos_origin are read with the same index as floor_block and
            // wall, so each origin array must be at least as long as its block array.
            gm.bm.floor_block[i].transform.position = gm.bm.floor_pos_origin[i];
        }

        for (int i = 0; i < gm.bm.wall.Length; i++)
        {
            gm.bm.wall[i].transform.position = gm.bm.wall_pos_origin[i];
        }

        gm.player.Reset();

        gm.bhm.Load();
        gm.rp_dun_mgr.Load();
        gm.rift_mgr.Load();
        gm.pet_dun.Load();
        TowerDungeonManager.instance.StopTimer();

        gm.st_swordsmanship.Load_Data();
        gm.st_autosoul.Load(0);
        gm.st_autosoul.Refresh();

        SoulAttack.instace.percent_current = 0f;


        gm.info.Load();

        gm.Setting_Game_Type();

        gm.First_Counter();
        gm.sm.Load();
        gm.sm.Setting();
        gm.bm.Load_Background();
        gm.pm.Set_Current_Pet();
        gm.melee_helper_mgr.Set_Current_Helper(false);
        gm.range_helper_mgr.Set_Current_Helper(false);

        gm.perkSuperMgr.current_perk_mgr.Equip_Perk();
        gm.rubyfly.Reset();
        gm.mail_mgr.Reset_Mail_Timer();

        // Stopping the earlier door coroutine first keeps two door sequences from overlapping when
        // Reset runs again during the delay.
        if (Cor_Current_Door_Action != null)
            StopCoroutine(Cor_Current_Door_Action);
        Cor_Current_Door_Action = Cor_Door_Action();
        StartCoroutine(Cor_Current_Door_Action);

        EpicSwordManager.instance.perkHandler.OnPerkChange();
    }


    IEnumerator Cor_Door_Action()
    {
        gm.win_loading_door.transform.GetChild(0).gameObject.SetActive(false);
        // The wait is 1 second times gm.time_mult, so a multiplier of 0.5 opens the doors after
        // half a second.
        yield return new WaitForSeconds(1f * gm.time_mult);
        gm.ani_loading_door_left.SetTrigger("open");
        gm.ani_loading_door_right.SetTrigger("open");
    }


}
