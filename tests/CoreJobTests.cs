/*
 * Drives the game end to end through the shared test world. Each test seeds saved values with
 * TestWorld.StartField, presses handlers by name or taps objects through Commands, and advances
 * game time with EngineHost.Run. It then checks managers, UI text and PlayerPrefs. After a
 * RestartField, a rebirth, a language change or a scene reload, the test takes the GameManager
 * again instead of keeping the old reference. BigInteger amounts are compared through their
 * ToString forms, and ordering checks use its comparison operators.
 */
using System.Collections.Generic;
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The core jobs from the title into the field: attacking, the stage and its boss, the game's own
// windows and settings, and the stats bought with rp, soul, ruby and stage points.
public class CoreJobTests
{
    [Fact]
    public void TapAttack_ChargesTheSoulGaugeWhoseFullTapAddsTheSoulAttackUpToTheTapCap()
    {
        GameManager gm = TestWorld.StartField(("monster_lv", 50), ("highest_lv", 50), ("kill_count", 3));
        BigInteger hp = gm.player.mob.hp;
        BigInteger touches = gm.info.total_touch;
        // A fixed draw sequence: on a roll of 0 in 100 the soul attack leaves the gauge full (a free
        // soul attack), which this seed doesn't roll.
        UnityEngine.Random.InitState(1);

        // Each tap charges the gauge 5%; the tap that fills it adds the soul attack and empties it.
        for (int i = 0; i < 19; i++)
        {
            Commands.Tap("Attack");
        }
        // Nineteen taps at 5% each leave the gauge at 95.0%, one short of full. The damage check
        // says at least, not exactly, 19 attacks.
        Assert.Equal("95.0%", SoulAttack.instace.txt_percent.text);
        Assert.True(hp - gm.player.mob.hp >= gm.Attack_power * 19);
        hp = gm.player.mob.hp;
        // The twentieth tap reaches 100%, so it deals at least one attack plus soulatk_dmg, and
        // the gauge drops back to 0 and is no longer ready.
        Commands.Tap("Attack");
        Assert.True(hp - gm.player.mob.hp >= gm.Attack_power + gm.soulatk_dmg);
        Assert.False(SoulAttack.instace.is_ready);
        Assert.Equal(0f, SoulAttack.instace.percent_current);

        // The anti-macro cap: no more than 20 taps land within a second.
        hp = gm.player.mob.hp;
        for (int i = 0; i < 5; i++)
        {
            Commands.Tap("Attack");
        }
        // Those twenty taps used up the second's allowance, so all five extra taps are refused:
        // the touch total stays at touches + 20 and hp is unchanged.
        Assert.Equal((touches + 20).ToString(), gm.info.total_touch.ToString());
        Assert.Equal(hp.ToString(), gm.player.mob.hp.ToString());
        // After 1.1 s the window has passed, the next tap lands again and charges the gauge from 0
        // to 5.
        EngineHost.Run(1.1f);
        Commands.Tap("Attack");
        Assert.True(gm.player.mob.hp < hp);
        Assert.Equal(5f, SoulAttack.instace.percent_current);
    }

    [Fact]
    public void HoldToAttack_OwnedSwitchRepeatsHitsWhileTheFingerIsDownAndIsKept()
    {
        // Not owned: the switch stays hidden and a tap is one hit.
        GameManager gm = TestWorld.StartField();
        Assert.False(gm.am.btn_push_atk.activeSelf);
        Assert.False(gm.push_attack);

        gm = TestWorld.StartField(("push_attack", 1), ("monster_lv", 50), ("highest_lv", 50), ("kill_count", 3));
        Assert.True(gm.am.btn_push_atk.activeSelf);
        // Once the switch is owned, one press turns hold-to-attack on and saves push_atk_state 1.
        // While it is on, the label reads lm.off.
        Commands.Press("Attack.Push_Atk_OnOff", null);
        Assert.True(gm.push_attack);
        Assert.Equal(gm.lm.off, gm.am.txt_push_atk.text);
        Assert.Equal(1, PlayerPrefs.GetInt("push_atk_state"));

        BigInteger touches = gm.info.total_touch;
        // Holding for 0.5 s must land more than 5 hits. The following 0.5 s with the finger up
        // adds none, so hits stop on release.
        Commands.Hold("Attack", 0.5f);
        BigInteger held = gm.info.total_touch - touches;
        Assert.True(held > 5, "hits while held: " + held);
        EngineHost.Run(0.5f);
        Assert.Equal((touches + held).ToString(), gm.info.total_touch.ToString());

        // The restart restores the saved switch, and with it touch_limit is 1.
        gm = TestWorld.RestartField();
        Assert.True(gm.push_attack);
        Assert.Equal(1, gm.am.touch_limit);
    }

    [Fact]
    public void AutoAttack_HitsOnceEachAttackSpeedWithoutUsingTheTapCapAndStopsWhenOff()
    {
        GameManager gm = TestWorld.StartField();
        TestWorld.WaitForBattle(gm);
        BigInteger hp = gm.player.mob.hp;
        BigInteger touches = gm.info.total_touch;
        // Auto attack is switched by tapping the toggle and then calling Auto_Atk_Control. One
        // atk_speed plus a 0.2 s margin gives exactly one hit.
        Commands.Tap("tgl_auto_atk");
        Commands.Press("GameManager.Auto_Atk_Control", null);
        EngineHost.Run(gm.atk_speed + 0.2f);
        Assert.Equal((touches + 1).ToString(), gm.info.total_touch.ToString());
        // The hp drop equals exactly one Attack_power, and dev_mgr.touch_count stays 0. So the
        // auto hit counts in the statistics but not toward the tap cap.
        Assert.Equal((hp - gm.Attack_power).ToString(), gm.player.mob.hp.ToString());
        Assert.Equal(0, gm.dev_mgr.touch_count);

        // The same two steps switch it off, and another period adds no touch.
        Commands.Tap("tgl_auto_atk");
        Commands.Press("GameManager.Auto_Atk_Control", null);
        EngineHost.Run(gm.atk_speed + 0.2f);
        Assert.Equal((touches + 1).ToString(), gm.info.total_touch.ToString());
    }

    [Fact]
    public void BossTimer_RunningOutTurnsTheFieldToTrainingUntilTheBossIsCalled()
    {
        // Stage 5 with kill_count 10 puts a boss on the field. Letting boss_time run out by 1 s
        // starts the training loop, saved as spawn_loop 1, and shows the call-boss button.
        GameManager gm = TestWorld.StartField(("monster_lv", 5), ("highest_lv", 5), ("kill_count", 10));
        SpawnManager sm = gm.sm;
        Assert.True(gm.player.mob.is_boss);
        EngineHost.Run(gm.player.mob.boss_time + 1f);
        Assert.True(sm.spawn_loop);
        Assert.Equal(gm.lm.training, sm.txt_killcount.text);
        Assert.True(sm.btn_call_boss.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("spawn_loop"));

        // Training: kills pay but move neither the count nor the stage.
        TestWorld.WaitForBattle(gm);
        TestWorld.KillOne(gm);
        Assert.Equal(5, sm.monster_lv);
        Assert.Equal(gm.lm.training, sm.txt_killcount.text);

        TestWorld.WaitForBattle(gm);
        // Calling the boss ends the loop and restores the 10 / 10 count and its saved keys. It
        // also hides the button and brings back a boss.
        Commands.Press("SpawnManager.Make_Boss", null);
        Assert.False(sm.spawn_loop);
        Assert.Equal("10 / 10", sm.txt_killcount.text);
        Assert.Equal(10, PlayerPrefs.GetInt("kill_count"));
        Assert.Equal(0, PlayerPrefs.GetInt("spawn_loop"));
        Assert.False(sm.btn_call_boss.activeSelf);
        Assert.True(gm.player.mob.is_boss);
    }

    [Fact]
    public void BossKill_AtStage50GrantsItsArtifactOnceAndMovesToTheNextWorld()
    {
        // Stage 50 with kill_count 10 starts on the boss in world 4. The soul and drop_soul are
        // read before the kill so the gain can be checked exactly.
        GameManager gm = TestWorld.StartField(("monster_lv", 50), ("highest_lv", 50), ("kill_count", 10),
            ("swordsmanship_lv", 141));
        SpawnManager sm = gm.sm;
        Assert.Equal("4", gm.bm.current_world);
        Assert.Equal(0, gm.arti_slavepower.lv);
        Monster boss = gm.player.mob;
        Assert.True(boss.is_boss);
        BigInteger soul = gm.soul;
        BigInteger drop = boss.drop_soul;
        // A tap that leaves the stage at 50 is followed by 0.1 s, spreading the taps out against
        // the 20-per-second cap. The loop stops as soon as the stage becomes 51.
        while (sm.monster_lv == 50)
        {
            Commands.Tap("Attack");
            if (sm.monster_lv == 50)
            {
                EngineHost.Run(0.1f);
            }
        }
        Assert.Equal(51, sm.monster_lv);
        Assert.Equal(51, PlayerPrefs.GetInt("highest_lv"));
        // The soul gained is exactly the boss's drop_soul. The stage-50 boss raises
        // arti_slavepower from 0 to 1 and saves its lock key.
        Assert.Equal((soul + drop).ToString(), gm.soul.ToString());
        Assert.Equal(1, gm.arti_slavepower.lv);
        Assert.True(PlayerPrefs.HasKey(gm.arti_slavepower.lockname));

        // The world's background comes in behind the cover.
        EngineHost.Run(2f);
        // The world changes from 4 to 5 only after the 2 s run, and the stage label then carries
        // the world name.
        Assert.Equal("5", gm.bm.current_world);
        Assert.Contains(sm.str_world_name, sm.txt_stage.text);
    }

    [Fact]
    public void TreasureMonster_TakesThePlaceOfABossBelowTheBestStageAndPaysWhenKilled()
    {
        // Stage 1 lies far below highest_lv 3000. The search stops at the treasure or after 3000
        // calls, whichever comes first.
        GameManager gm = TestWorld.StartField(("monster_lv", 1), ("highest_lv", 3000));
        // Bosses called and killed one after another until one turns into it (1 in 100 each).
        for (int i = 0; i < 3000 && gm.player.mob.kind != mob_list.mimic_rp; i++)
        {
            Commands.Press("SpawnManager.Make_Boss", null);
        }
        Assert.Equal(mob_list.mimic_rp, gm.player.mob.kind);
        Assert.True(gm.player.mob.is_boss);
        // The first treasure appearance is saved as event_mob_appear_count 1.
        Assert.Equal(1, PlayerPrefs.GetInt("event_mob_appear_count"));
        int points = gm.stage_point_mgr.stage_point;
        BigInteger rp = gm.rm.rp;
        // The next call settles the treasure, whose pay is either 300 stage points or some rp, so
        // the test accepts either.
        Commands.Press("SpawnManager.Make_Boss", null);
        Assert.True(gm.stage_point_mgr.stage_point == points + 300 || gm.rm.rp > rp);
    }

    [Fact]
    public void SleepScreen_HidesTheFieldAndShowsTheStageUntilWoken()
    {
        // Sleep and wake use the same handler. The first press hides the main canvas, shows the
        // stage label with 7 and turns the escape handler off. The second press undoes all three.
        GameManager gm = TestWorld.StartField(("monster_lv", 7), ("highest_lv", 7));
        Commands.Press("MainManager.Active_Sleep_Move", null);
        Assert.False(gm.mm.obj_main_canvas.activeSelf);
        Assert.True(gm.mm.obj_sleep_screen.activeSelf);
        Assert.Equal(gm.lm.stage + " 7", gm.mm.txt_sleep_stage.text);
        Assert.False(EscapeKeyHandler.instance.isOn);

        Commands.Press("MainManager.Active_Sleep_Move", null);
        Assert.True(gm.mm.obj_main_canvas.activeSelf);
        Assert.False(gm.mm.obj_sleep_screen.activeSelf);
        Assert.True(EscapeKeyHandler.instance.isOn);
    }

    [Fact]
    public void Language_ChoiceIsSavedAndTheReloadedTextsReadIt()
    {
        GameManager gm = TestWorld.StartField();
        // The language index is passed as the string "1" and applied by Change_Language. After 6 s
        // the main scene is active again and the new GameManager reads language 1, also saved in
        // current_language.
        Commands.Press("GameManager.set_current_language", "1");
        Commands.Press("GameManager.Change_Language", null);
        EngineHost.Run(6);
        gm = GameManager.instance;
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("current_language"));
        Assert.Equal(1, gm.current_language);
    }

    [Fact]
    public void ClearData_WipesTheSaveAndStartsAgainFromTheTitle()
    {
        GameManager gm = TestWorld.StartField(("monster_lv", 30), ("highest_lv", 30), ("ruby", 500), ("soul", "123456"));
        // After the wipe and 1 s, the title scene is active, the monster_lv and soul keys are
        // gone, and return_user 1 and boss_failed 10 are written.
        Commands.Press("GameManager.Clear_Data", null);
        EngineHost.Run(1);
        Assert.Equal("title", SceneManager.GetActiveScene().name);
        Assert.False(PlayerPrefs.HasKey("monster_lv"));
        Assert.False(PlayerPrefs.HasKey("soul"));
        Assert.Equal(1, PlayerPrefs.GetInt("return_user"));
        Assert.Equal(10, PlayerPrefs.GetInt("boss_failed"));

        // Starting again from the title gives a field at stage 0 with 0 ruby and 0 soul, whatever
        // was seeded before.
        Commands.Press("TitleManager.GoToMain", null);
        EngineHost.Run(5);
        gm = GameManager.instance;
        Assert.Equal(0, gm.sm.monster_lv);
        Assert.Equal(0, gm.ruby);
        Assert.Equal("0", gm.soul.ToString());
    }

    [Fact]
    public void Statistics_CountTapsAndKillsAndAreKeptOverARestart()
    {
        GameManager gm = TestWorld.StartField();
        TestWorld.WaitForBattle(gm);
        BigInteger touches = gm.info.total_touch;
        int kills = gm.info.total_mob_kill;
        // One kill raises the kill total by one and takes at least one tap. Refresh writes the tap
        // total with thousands separators.
        TestWorld.KillOne(gm);
        Assert.Equal(kills + 1, gm.info.total_mob_kill);
        Assert.True(gm.info.total_touch > touches);
        Commands.Press("InfoManager.Refresh", null);
        Assert.Equal(string.Format("{0:N0}", gm.info.total_touch), gm.info.info_total_touch.text);
        string taps = gm.info.total_touch.ToString();

        // Both the tap and kill totals survive the restart unchanged.
        gm = TestWorld.RestartField();
        Assert.Equal(taps, gm.info.total_touch.ToString());
        Assert.Equal(kills + 1, gm.info.total_mob_kill);
    }

    [Fact]
    public void Notice_ShowsOncePerRunAndTheReviewIsAskedOnce()
    {
        GameManager gm = TestWorld.StartField();
        // Start shows the notice and saves connect 1.
        Assert.True(gm.mm.win_current_ad.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("connect"));
        // Its close button; the field loaded again within the run does not show it again.
        gm.mm.win_current_ad.SetActive(false);
        Commands.Press("GameManager.Reload_Scene", null);
        EngineHost.Run(5);
        gm = GameManager.instance;
        Assert.False(gm.mm.win_current_ad.activeSelf);

        // A request opens the review window and Accept_Review closes it. After that, a second
        // request leaves it closed.
        Commands.Press("MainManager.Request_Review", null);
        Assert.True(gm.mm.win_review.activeSelf);
        Commands.Press("MainManager.Accept_Review", null);
        Assert.False(gm.mm.win_review.activeSelf);
        Commands.Press("MainManager.Request_Review", null);
        Assert.False(gm.mm.win_review.activeSelf);

        // A new run of the program shows the notice again.
        gm = TestWorld.RestartField();
        Assert.True(gm.mm.win_current_ad.activeSelf);
    }

    [Fact]
    public void RiftTicketTimer_CountsDownAcrossTheSaveAndTheNextKillDropsATicket()
    {
        // The run starts with 12 s left on the timer and 2 tickets saved.
        GameManager gm = TestWorld.StartField(("rift_ticket_time", 12f), ("RiftDungeonManager.rift_ticket_savename", 2));
        // It goes on from the saved 12 s, saving what is left every 5 s.
        Assert.False(gm.mm.monster_rift_ticket_drop);
        float left = PlayerPrefs.GetFloat("rift_ticket_time");
        EngineHost.Run(5);
        Assert.Equal(left - 5f, PlayerPrefs.GetFloat("rift_ticket_time"));
        Assert.False(gm.mm.monster_rift_ticket_drop);
        // Together the runs cover 5 + 10 = 15 s, which passes the 12 s, so the drop flag is set by
        // now but was not at 5 s.
        EngineHost.Run(10);
        Assert.True(gm.mm.monster_rift_ticket_drop);

        TestWorld.WaitForBattle(gm);
        // The next kill takes the drop: the 2 tickets become 3, the flag clears and the timer
        // restarts at 300 s or more.
        TestWorld.KillOne(gm);
        Assert.Equal(3, gm.rift_mgr.rift_ticket);
        Assert.False(gm.mm.monster_rift_ticket_drop);
        Assert.True(gm.mm.rift_ticket_time >= 300f);
    }

    [Fact]
    public void GetItem_CreditsEachRewardAndListsItInTheWindow()
    {
        GameManager gm = TestWorld.StartField(("ruby", 100));
        // Both calls credit at once: ruby 100 + 250 = 350 and soul 800. The active slots show the
        // amounts in call order, read from each slot's child 1.
        gm.mm.Get_Item(Resourse_Type.ruby, 0, new BigInteger("250"));
        gm.mm.Get_Item(Resourse_Type.soul, 0, new BigInteger("800"));
        Assert.Equal(350, gm.ruby);
        Assert.Equal("800", gm.soul.ToString());
        Assert.True(gm.mm.win_get_item_list.activeSelf);
        var shown = new List<string>();
        foreach (GameObject slot in gm.mm.obj_get_item_list)
        {
            if (slot.activeSelf)
            {
                shown.Add(slot.transform.GetChild(1).GetComponent<UnityEngine.UI.Text>().text);
            }
        }
        Assert.Equal(new[] { "250", "800" }, shown);

        // The list-only form shows soul without crediting it.
        gm.mm.Show_Get_Item_List(Resourse_Type.soul, 0, 500);
        Assert.Equal("800", gm.soul.ToString());
    }

    [Fact]
    public void SwordStat_LvUpSpendsRpRaisesAttackAndTheTenStepOpensTheNextTier()
    {
        // With 1e12 rp and level 95, one LvUp costs data_rp[95], the row of the current level. It
        // saves both the new level and the rp left.
        GameManager gm = TestWorld.StartField(("rp", "1000000000000"), ("Stat_Atk.savename", 95));
        Stat_Atk atk = gm.st_atk_mult;
        Assert.True(gm.st_atkmult.obj_locker.activeSelf);
        BigInteger rp = gm.rm.rp;
        BigInteger cost = new BigInteger(gm.ep.data_rp[95].rp_atk_cost);
        BigInteger power = gm.Attack_power;
        Commands.Press("Stat_Atk.LvUp", null);
        Assert.Equal(96, atk.lv);
        Assert.Equal(96, PlayerPrefs.GetInt("Stat_Atk.savename"));
        Assert.Equal((rp - cost).ToString(), gm.rm.rp.ToString());
        Assert.Equal((rp - cost).ToString(), PlayerPrefs.GetString("rp"));
        Assert.StartsWith("Lv 96 ", atk.menu.txt_head.text);
        Assert.True(gm.Attack_power > power);

        // One press of Change_LvUp_Times switches to +10. Levels 96 to 105 then cost the sum of
        // those ten rows, the stat reaches 106, and st_atkmult's locker goes away.
        Commands.Press("SwordStatManager.Change_LvUp_Times", null);
        Assert.Equal("LV + 10", gm.ssm.txt_lvup_times.text);
        rp = gm.rm.rp;
        cost = new BigInteger("0");
        for (int lv = 96; lv < 106; lv++)
        {
            cost += new BigInteger(gm.ep.data_rp[lv].rp_atk_cost);
        }
        Commands.Press("Stat_Atk.LvUp", null);
        Assert.Equal(106, atk.lv);
        Assert.Equal((rp - cost).ToString(), gm.rm.rp.ToString());
        Assert.False(gm.st_atkmult.obj_locker.activeSelf);

        // Two more presses show +1 again, so the step setting cycles through three values.
        Commands.Press("SwordStatManager.Change_LvUp_Times", null);
        Commands.Press("SwordStatManager.Change_LvUp_Times", null);
        Assert.Equal("LV + 1", gm.ssm.txt_lvup_times.text);
    }

    [Fact]
    public void SwordStat_RefusesWhenRpIsShortOrTheStatIsAtItsCap()
    {
        GameManager gm = TestWorld.StartField(("rp", "150"), ("Stat_CritChance.savename", 50));
        // The first LvUp costs 100 of the 150 rp and gives level 1. The second is refused with
        // level and rp unchanged.
        Commands.Press("Stat_Atk.LvUp", null);
        Assert.Equal(1, gm.st_atk_mult.lv);
        Assert.Equal("50", gm.rm.rp.ToString());
        Commands.Press("Stat_Atk.LvUp", null);
        Assert.Equal(1, gm.st_atk_mult.lv);
        Assert.Equal("50", gm.rm.rp.ToString());

        // Crit chance saved at 50 is at its cap: its cost reads MAX and LvUp spends nothing.
        Assert.Equal("MAX", gm.st_crit_chance.menu.txt_cost.text);
        Commands.Press("Stat_CritChance.LvUp", null);
        Assert.Equal(50, gm.st_crit_chance.lv);
        Assert.Equal("50", gm.rm.rp.ToString());
    }

    [Fact]
    public void SwordStatWindow_HidesMaxedStatsByChoiceKeepsTheChoiceAndSwitchesTabs()
    {
        // Level 10000 puts the first attack stat at its cap. Hiding maxed stats hides only that
        // row, and the choice is saved as hide_maxlv_status 1.
        GameManager gm = TestWorld.StartField(("Stat_Atk.savename", 10000));
        SwordStatManager ssm = gm.ssm;
        Assert.Equal("MAX", gm.st_atk_mult.menu.txt_cost.text);
        Commands.Press("SwordStatManager.SwitchHideMaxLvStat", null);
        Assert.False(ssm.stat_atk[0].obj_ui.activeSelf);
        Assert.True(ssm.stat_atk[1].obj_ui.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("hide_maxlv_status"));

        // The restart keeps the row hidden. Switching again shows it and saves 0.
        gm = TestWorld.RestartField();
        ssm = gm.ssm;
        Assert.False(ssm.stat_atk[0].obj_ui.activeSelf);
        Commands.Press("SwordStatManager.SwitchHideMaxLvStat", null);
        Assert.True(ssm.stat_atk[0].obj_ui.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("hide_maxlv_status"));

        // Tab index 2 is chosen and then opened, leaving only the third of the tabs active.
        Commands.Press("SwordStatManager.set_select_tab", "2");
        Commands.Press("SwordStatManager.Open_Tab", null);
        Assert.Equal(new[] { false, false, true }, System.Array.ConvertAll(ssm.tab_ability, t => t.activeSelf));
    }

    [Fact]
    public void Swordsmanship_LvUpAndBuyMaxSpendSoulUntilTheNextLevelIsUnaffordable()
    {
        GameManager gm = TestWorld.StartField(("soul", "1000000000"));
        Stat_Swordsmanship sword = gm.st_swordsmanship;
        Assert.Equal(1, sword.lv);
        BigInteger power = gm.Attack_power;
        // From 1e9 soul the first level costs 10, leaving 999999990.
        Commands.Press("Stat_Swordsmanship.LvUp", null);
        Assert.Equal(2, sword.lv);
        Assert.Equal("999999990", gm.soul.ToString());
        Assert.True(gm.Attack_power > power);

        // LvUp_Max buys more than 100 levels and saves both the level and the highest level. A
        // single LvUp after that is refused with soul unchanged.
        Commands.Press("Stat_Swordsmanship.LvUp_Max", null);
        int lv = sword.lv;
        Assert.True(lv > 100, "levels bought: " + lv);
        Assert.Equal(lv, PlayerPrefs.GetInt("swordsmanship_lv"));
        Assert.Equal(lv, PlayerPrefs.GetInt("highest_swordsmanship_lv"));
        string soul = gm.soul.ToString();
        Commands.Press("Stat_Swordsmanship.LvUp", null);
        Assert.Equal(lv, sword.lv);
        Assert.Equal(soul, gm.soul.ToString());
    }

    [Fact]
    public void Swordsmanship_SkipLvUpBuysWhatTheSoulReachesOnTheFirstPress()
    {
        GameManager gm = TestWorld.StartField(("soul", "1000000000"));
        // The skip buy finishes within 1 s of game time, passes level 100 and closes its loading
        // window.
        Commands.Press("Stat_Swordsmanship.StartSkipLvUp", null);
        EngineHost.Run(1);
        Assert.True(gm.st_swordsmanship.lv > 100, "levels bought: " + gm.st_swordsmanship.lv);
        Assert.False(gm.st_swordsmanship.win_LvUpLoading.activeSelf);
    }

    [Fact]
    public void TimedMessage_ClosesByItself()
    {
        GameManager gm = TestWorld.StartField(("ruby", 100));
        // A sandwatch bought with ruby opens the get message, which closes by itself within 3.5 s.
        Commands.Press("ShopManager.SandWatch_Refresh", null);
        Commands.Press("ShopManager.Ask_Buy_SandWatch", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.True(gm.mm.win_get_msg.activeSelf);
        EngineHost.Run(3.5f);
        Assert.False(gm.mm.win_get_msg.activeSelf);
    }

    [Fact]
    public void AutoSoul_EachLevelPaysItsSoulEverySecond()
    {
        GameManager gm = TestWorld.StartField(("soul", "1000"));
        Commands.Press("Stat_AutoSoul.LvUp", null);
        Assert.Equal(1, gm.st_autosoul.lv);
        Assert.True(gm.autosoul > 0);
        BigInteger soul = gm.soul;
        // 10.05 s covers ten one-second payments and not an eleventh, so soul grows by autosoul ×
        // 10 exactly.
        EngineHost.Run(10.05f);
        Assert.Equal((soul + gm.autosoul * 10).ToString(), gm.soul.ToString());
    }

    [Fact]
    public void RubyTraining_AttackSpeedMobSkipAndRpMultSpendRubyUntilItRunsShort()
    {
        GameManager gm = TestWorld.StartField(("ruby", 430));
        float speed = gm.atk_speed;
        // Starting from 430 ruby, attack speed costs 120, leaving 310, and lowers atk_speed by
        // 0.5, compared to 3 decimals.
        Commands.Press("Stat_AtkSpeed.LvUp", null);
        Assert.Equal(1, gm.st_atk_speed.lv);
        Assert.Equal(310, gm.ruby);
        Assert.Equal(speed - 0.5f, gm.atk_speed, 3);

        // The mob skip is bought through the confirm window, which then offers the next level.
        Commands.Press("Stat_MobSkip.Open_Buy_Msg", null);
        Assert.True(gm.mm.win_buymsg.activeSelf);
        // The window asks 100, and buying leaves 210 ruby and shows the next level's 125.
        Assert.Equal("100", gm.mm.txt_buymsg_cost.text);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(1, gm.st_mob_skip.lv);
        Assert.Equal(210, gm.ruby);
        Assert.Equal("125", gm.mm.txt_buymsg_cost.text);
        Assert.True(gm.monster_skip_chance > 0f);

        // The rp multiplier costs 200, leaving 10. A second attack speed level is then refused
        // with level and ruby unchanged.
        Commands.Press("Stat_RpMult.LvUp", null);
        Assert.Equal(1, gm.st_rp_mult.lv);
        Assert.Equal(10, gm.ruby);

        Commands.Press("Stat_AtkSpeed.LvUp", null);
        Assert.Equal(1, gm.st_atk_speed.lv);
        Assert.Equal(10, gm.ruby);
    }

    [Fact]
    public void StageStats_LvUpSpendsStagePointsAndTheRubyResetRefundsThem()
    {
        GameManager gm = TestWorld.StartField(("stage_point", 2000), ("ruby", 600));
        StagePointManager spm = gm.stage_point_mgr;
        BigInteger power = gm.Attack_power;
        // Stage attack level 1 costs 300 of the 2000 points, leaving 1700.
        Commands.Press("Stage_Stat_Atk.LvUp", null);
        Assert.Equal(1, spm.stat_atk[0].lv);
        Assert.Equal(1700, spm.stage_point);
        Assert.True(gm.Attack_power > power);

        // Resetting needs a level; then it costs 500 ruby and gives the points back.
        Commands.Press("StagePointManager.AskResetCritStat", null);
        Assert.Equal(gm.lm.notEnoughLv, gm.mm.txt_instance_message.text);
        // Crit level 1 costs 500, leaving 1200. The confirmed reset takes 500 of the 600 ruby and
        // returns the 500 points, bringing the total back to 1700.
        Commands.Press("Stage_Stat_CritAtk.LvUp", null);
        Assert.Equal(1, spm.stat_critAtk[0].lv);
        Assert.Equal(1200, spm.stage_point);
        Commands.Press("StagePointManager.AskResetCritStat", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(0, spm.stat_critAtk[0].lv);
        Assert.Equal(1700, spm.stage_point);
        Assert.Equal(100, gm.ruby);

        // A second level with only 100 ruby left makes the reset refuse with not_enough_ruby, and
        // the level stays 1.
        Commands.Press("Stage_Stat_CritAtk.LvUp", null);
        Commands.Press("StagePointManager.AskResetCritStat", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);
        Assert.Equal(1, spm.stat_critAtk[0].lv);
        Assert.Equal(100, gm.ruby);
    }

    [Fact]
    public void StagePoints_ARebirthFromStage2000GrantsThemDoubledByABoost()
    {
        GameManager gm = TestWorld.StartField(("monster_lv", 2000), ("highest_lv", 2000), ("swordsmanship_lv", 300),
            ("stat_auto_soul_lv", 3), ("sp_boost", 2), ("sp_boost_state", 1), ("stage_point", 10));
        Commands.Press("RebirthManager.Open", null);
        // With one boost active the preview reads 400+(200). Those 600 points plus the saved 10
        // give 610, and the boost count drops from 2 to 1.
        Assert.Equal("400+(200)", gm.stage_point_mgr.txt_get_stage_point.text);
        Commands.Press("RebirthManager.Do_Rebirth", null);
        // After 3 s the rebuilt field has swordsmanship back at 1 and auto soul at 0.
        EngineHost.Run(3);
        gm = GameManager.instance;
        Assert.Equal(610, gm.stage_point_mgr.stage_point);
        Assert.Equal(1, gm.stage_point_mgr.sp_boost);
        Assert.Equal(1, gm.st_swordsmanship.lv);
        Assert.Equal(0, gm.st_autosoul.lv);
    }

    [Fact]
    public void StagePoints_TheBoostSwitchedOffBeforeARebirthIsKept()
    {
        GameManager gm = TestWorld.StartField(("monster_lv", 2000), ("highest_lv", 2000), ("sp_boost", 2),
            ("sp_boost_state", 1));
        Commands.Press("RebirthManager.Open", null);
        // Switching the boost off halves the preview to 200+(100). The rebirth then grants 300 and
        // keeps both boosts.
        Commands.Tap("toggle_sp_boost");
        Commands.Press("StagePointManager.Switch_Sp_Boost", null);
        Assert.Equal("200+(100)", gm.stage_point_mgr.txt_get_stage_point.text);
        Commands.Press("RebirthManager.Do_Rebirth", null);
        EngineHost.Run(3);
        Assert.Equal(300, GameManager.instance.stage_point_mgr.stage_point);
        Assert.Equal(2, GameManager.instance.stage_point_mgr.sp_boost);
    }

    [Fact]
    public void BuffHud_ShowsARunningPotionsCountdownAndHidesItWhenItEnds()
    {
        // An attack speed potion saved as on with 30 s left shows in the potion_auto slot. The
        // test accepts 20 to 29 s on its countdown.
        GameManager gm = TestWorld.StartField(("Buff_AtkSpeed.on_state_savename", 1), ("Buff_AtkSpeed.left_time_savename", 30f));
        InstantStat shown = gm.instant_stat_mgr.actived_stat[(int)EInstantStatType.potion_auto];
        Assert.NotNull(shown);
        Assert.True(shown.img_icon.gameObject.activeSelf);
        int left = int.Parse(shown.txt_left_time.text);
        Assert.InRange(left, 20, 29);

        // Running one second past the shown time ends the buff: the slot empties, and the icon,
        // checked through the earlier reference, is hidden.
        EngineHost.Run(left + 1);
        Assert.Null(gm.instant_stat_mgr.actived_stat[(int)EInstantStatType.potion_auto]);
        Assert.False(shown.img_icon.gameObject.activeSelf);
    }
}
