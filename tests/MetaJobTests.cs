using DateTime = System.DateTime;
using DayOfWeek = System.DayOfWeek;
using System.Globalization;
using System.Collections.Generic;
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

// The meta jobs: title, opening and loading, options, cloud save, the bot check and rebirth, and
// the progress around the field (artifacts, relics, quests, rewards, shops, mail, events).
public class MetaJobTests
{
    [Fact]
    public void Title_FirstRunSavesLanguageAndIdShowsTheOpeningOnceThenTheField()
    {
        TestWorld.Reset();
        Scenes.Register();
        SceneManager.LoadScene("title");
        EngineHost.Run(0.1f);
        // The system language (English here) picks the language; the device id is kept.
        Assert.Equal(0, PlayerPrefs.GetInt("current_language"));
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, PlayerPrefs.GetString("id"));

        // A first run goes through the loading screen, whose tip and warning come from the sheet,
        // into the opening cartoon with its lines in that language.
        Commands.Press("TitleManager.GoToMain", null);
        EngineHost.Run(0.1f);
        LoadingSceneManager loading = Object.FindObjectOfType<LoadingSceneManager>();
        Assert.StartsWith("TIP: ", loading.txt_tip.text);
        Assert.True(loading.txt_tip.text.Length > 6);
        Assert.Equal("Please take a break after long play.", loading.txt_warning.text);
        EngineHost.Run(3);
        Assert.Equal("opening", SceneManager.GetActiveScene().name);
        OpeningManager_v2 opening = Object.FindObjectOfType<OpeningManager_v2>();
        Assert.Equal("Long ago, monsters covered the land.", opening.txt_line[0].text);
        for (int page = 0; page < opening.cut.Length; page++)
        {
            Assert.Equal("opening", SceneManager.GetActiveScene().name);
            Commands.Press("OpeningManager_v2.NextPage", null);
        }
        EngineHost.Run(5);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal("나", PlayerPrefs.GetString("player_name"));

        // The next start skips the opening.
        EngineHost.Quit();
        TestWorld.Restart();
        Scenes.Register();
        SceneManager.LoadScene("title");
        Commands.Press("TitleManager.GoToMain", null);
        EngineHost.Run(0.1f);
        Assert.Equal("main", LoadingSceneManager.nextScene);
        EngineHost.Run(5);
        Assert.Equal("main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Options_SoundLandscapeTogglesAndLanguageAreAppliedSavedAndKept()
    {
        GameManager gm = TestWorld.StartField();
        OptionManager om = gm.om;
        Assert.False(gm.as_bgm.mute);
        Commands.Press("OptionManager.Sound_Control", null);
        Assert.True(gm.as_bgm.mute);
        Assert.True(gm.as_slash[0].mute);
        Assert.Equal(0, PlayerPrefs.GetInt(om.sound_savename));
        Assert.Equal(gm.ep.ld_option_sound[1].eng, om.txt_sound.text);

        Commands.Press("OptionManager.Change_Landscape", null);
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);

        // A toggle tapped off saves 0; the background walls follow their toggle at once.
        om.tgl_dmg_info.isOn = false;
        Commands.Press("OptionManager.Change_Dmg_Info", null);
        om.tgl_bg_wall.isOn = false;
        Commands.Press("OptionManager.Change_Bg_Wall", null);
        Assert.False(gm.bm.wall[0].activeSelf);

        // The language switch saves the choice and reloads the field in it.
        Commands.Press("GameManager.set_current_language", "1");
        Commands.Press("GameManager.Change_Language", null);
        EngineHost.Run(5);
        gm = GameManager.instance;
        Assert.Equal(1, gm.current_language);
        Assert.Equal(1, PlayerPrefs.GetInt("current_language"));

        // Everything comes back on the next start, the title's music muted too.
        gm = TestWorld.RestartField();
        Assert.True(gm.as_bgm.mute);
        Assert.Equal(gm.ep.ld_option_sound[1].kor, gm.om.txt_sound.text);
        Assert.False(gm.om.tgl_dmg_info.isOn);
        Assert.False(gm.bm.wall[0].activeSelf);
        Assert.Equal(ScreenOrientation.LandscapeRight, Screen.orientation);
        Scenes.Register();
        SceneManager.LoadScene("title");
        EngineHost.Run(0.1f);
        Assert.Equal(0f, Object.FindObjectOfType<TitleManager>().as_bgm.volume);
    }

    [Fact]
    public void Cloud_SaveUploadsTheGameAndLoadRestoresIt()
    {
        GameManager gm = TestWorld.StartField(("ruby", 500), ("monster_lv", 5), ("highest_lv", 60));
        Assert.True(gm.gpgs.is_gpgs_login);
        // Nothing saved yet: the restore gives up and the field reloads as it was 12 s later.
        Commands.Press("CloudButton.LoadData", null);
        EngineHost.Run(13);
        gm = GameManager.instance;
        Assert.False(gm.cloud.id_data_load);
        Assert.Equal(500, gm.ruby);

        Commands.Press("CloudButton.SaveData", null);
        EngineHost.Run(1);

        // Spent after the save: the restore brings back what was saved and reloads the field.
        Commands.Press("Arti_SlavePower.LvUp", null);
        Assert.Equal(450, gm.ruby);
        Assert.Equal(2, PlayerPrefs.GetInt(gm.arti_slavepower.savename));
        Commands.Press("CloudButton.LoadData", null);
        Assert.True(gm.cloud.id_data_load);
        EngineHost.Run(6);
        gm = GameManager.instance;
        Assert.Equal(500, gm.ruby);
        Assert.Equal(1, gm.arti_slavepower.lv);
        Assert.Equal(5, gm.sm.monster_lv);
        Assert.False(gm.cloud.id_data_load);

        // A record from an older build, with fewer rift skins than this one, still restores in full.
        string record = System.IO.Path.Combine(Application.persistentDataPath, "SavedGames", "game_save_data");
        System.IO.File.WriteAllText(record, System.Text.RegularExpressions.Regex.Replace(
            System.IO.File.ReadAllText(record), "\"rift_skin_have\":\\[[^\\]]*\\]", "\"rift_skin_have\":[0]"));
        Commands.Press("Arti_SlavePower.LvUp", null);
        Commands.Press("CloudButton.LoadData", null);
        EngineHost.Run(6);
        Assert.Equal(1, GameManager.instance.arti_slavepower.lv);
    }

    [Fact]
    public void Rebirth_BotCheckRefusesAWrongCodeThenTheRightOnePaysAndRebirths()
    {
        GameManager gm = TestWorld.StartField(("monster_lv", 25), ("highest_lv", 25), ("swordsmanship_lv", 5));
        Commands.Press("RebirthManager.Open", null);
        Assert.Equal("STAGE 100.00%", gm.rebirth_mgr.txt_stage_percent.text);
        string reward = gm.rebirth_mgr.txt_reward.text;

        // The double rebirth needs 200 rubies: nothing happens without them.
        Commands.Press("RebirthManager.Do_Rebirthx2", null);
        Assert.False(gm.rebirth_mgr.rebirth_active);

        Commands.Press("RebirthManager.Open_Normal_Rebirth", null);
        BotChecker bc = gm.bc;
        Assert.True(bc.win_bot_checker.activeSelf);
        string code = ShownCode(bc);
        string wrong = (char)('0' + (code[0] - '0' + 1) % 10) + code.Substring(1);
        EnterCode(wrong);
        Assert.Equal(1, PlayerPrefs.GetInt(bc.fail_count_savename));
        Assert.True(bc.win_bot_checker.activeSelf);
        Assert.Equal(0, gm.rebirth_mgr.rebirth_count);

        // The rebirth check may be left with the back key; opened again it asks a new code.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.Run(0.1f);
        Assert.False(bc.win_bot_checker.activeSelf);
        Commands.Press("RebirthManager.Open_Normal_Rebirth", null);
        code = ShownCode(bc);

        // At 90% of the highest stage or more the right code pays 5 rubies, then the cover fades
        // in and the rebirth pays its RP and starts over from stage 0.
        EnterCode(code);
        Assert.False(bc.win_bot_checker.activeSelf);
        Assert.Equal(5, gm.ruby);
        Assert.Equal(1, PlayerPrefs.GetInt(bc.clear_count_savename));
        EngineHost.Run(6);
        gm = GameManager.instance;
        Assert.Equal(1, gm.rebirth_mgr.rebirth_count);
        Assert.Equal(0, gm.sm.monster_lv);
        Assert.Equal(25, gm.sm.highest_lv);
        Assert.Equal(1, gm.st_swordsmanship.lv);
        Assert.Equal(reward, gm.bigIntStringfier.ConverToAbridgedStr(gm.rm.rp));
        Assert.True(gm.rm.rp > new BigInteger(0));
    }

    [Fact]
    public void Artifacts_UnlockPastTheirStageAndLevelUpForRubiesWhileAffordable()
    {
        GameManager gm = TestWorld.StartField(("monster_lv", 60), ("highest_lv", 60), ("ruby", 60));
        // Past stage 50 the belt is found (level 1, with its dialog); the book waits for 100.
        Arti_SlavePower belt = gm.arti_slavepower;
        Assert.Equal(1, belt.lv);
        Assert.False(belt.obj_locker.activeSelf);
        Assert.Equal(0, gm.arti_swordsmanship.lv);
        Assert.True(gm.arti_swordsmanship.obj_locker.activeSelf);
        Assert.Equal("50", belt.menu.txt_cost.text);

        // Its dialog plays line by line (a tap finishes the typing, the next one moves on), then
        // the find is announced.
        DialogManager dm = gm.dm;
        Assert.True(dm.obj_dialog.activeSelf);
        Assert.Equal(gm.ep.dialog_arti_belt[0].line, dm.txt_line.text);
        for (int tap = 0; tap < 2 * gm.ep.dialog_arti_belt.Count && dm.obj_dialog.activeSelf; tap++)
        {
            Commands.Press("DialogManager.Next_Line", null);
            EngineHost.Run(0.1f);
        }
        Assert.False(dm.obj_dialog.activeSelf);
        Assert.True(gm.mm.win_get_msg.activeSelf);
        Assert.Equal(belt.item_name + "!!", gm.mm.txt_get_msg_info.text);

        Commands.Press("Arti_SlavePower.LvUp", null);
        Assert.Equal(2, belt.lv);
        Assert.Equal(10, gm.ruby);
        Assert.Equal(2, PlayerPrefs.GetInt(belt.savename));
        Assert.Equal("75", belt.menu.txt_cost.text);
        Assert.StartsWith("Lv 2 ", belt.menu.txt_head.text);
        Assert.EndsWith("+2%", belt.menu.txt_info.text);

        // 10 rubies don't buy the next level.
        Commands.Press("Arti_SlavePower.LvUp", null);
        Assert.Equal(2, belt.lv);
        Assert.Equal(10, gm.ruby);
        gm = TestWorld.RestartField();
        Assert.Equal(2, gm.arti_slavepower.lv);
    }

    [Fact]
    public void Relics_BoxGivesAStoneThatUpgradesSellsAndSlotsOpenForRubies()
    {
        GameManager gm = TestWorld.StartField(("ruby", 1000), ("ms", 400));
        RelicManager rm = gm.rm;
        Commands.Press("RelicManager.Open", null);
        Assert.True(rm.obj_shop.activeSelf);
        Commands.Press("RelicManager.Do_RubyBox_0", null);
        Assert.Equal(700, gm.ruby);
        EngineHost.Run(1.5f);
        // The ruby box gives grade 2 to 5 (its odds), of a random type, saved to the slot.
        Relic stone = rm.relic[0];
        Assert.Equal(relic_state.have, stone.rs);
        Assert.InRange(stone.grade, 2, 5);
        Assert.Equal(stone.grade, PlayerPrefs.GetInt("relic_grade_0"));
        Assert.InRange(PlayerPrefs.GetInt("relic_type_0"), 1, 6);

        // The upgrade costs magic stones and raises the grade.
        int grade = stone.grade;
        Commands.Press("Relic#2.On_Select", null);
        Commands.Press("RelicManager.Ask_Upgrade", null);
        Commands.Press("RelicManager.Do_Upgrade", null);
        EngineHost.Run(1.5f);
        Assert.Equal(grade + 1, rm.relic[0].grade);
        Assert.Equal(400 - rm.data_upgrade_cost[grade], rm.ms);

        // Selling pays the stone's price in magic stones and empties the slot.
        int ms = rm.ms;
        Commands.Press("RelicManager.Ask_Sell", null);
        Commands.Press("RelicManager.Sell_Relic", null);
        Assert.Equal(ms + rm.data_relic_sell_reward[grade + 1], rm.ms);
        Assert.Equal(relic_state.empty, rm.relic[0].rs);
        Assert.Equal(0, PlayerPrefs.GetInt("relic_grade_0"));

        // The third slot opens for its price; the big box is beyond the 400 rubies left.
        Assert.Equal(relic_state.locked, rm.relic[2].rs);
        Commands.Press("Relic#4.On_Select", null);
        Commands.Press("RelicManager.Open_Relic_Slot", null);
        Assert.Equal(3, PlayerPrefs.GetInt("slot_count"));
        Assert.Equal(400, gm.ruby);
        Commands.Press("RelicManager.Do_RubyBox_1", null);
        EngineHost.Run(1.5f);
        Assert.Equal(400, gm.ruby);
        Assert.Equal(relic_state.empty, rm.relic[2].rs);

        // The inventory's ruby box rolls the same odds: 21 boxes all of one grade come less than
        // once in a million runs.
        Commands.Press("Cheat.Cheat_Ruby", null);
        Commands.Press("Relic#8.On_Select", null);
        var grades = new HashSet<int>();
        for (int i = 0; i < 21; i++)
        {
            Commands.Press("RelicInventory.Do_RubyBox_0", null);
            EngineHost.Run(1.5f);
            grades.Add(gm.ri.relic[0].grade);
        }
        Assert.Equal(100400 - 21 * rm.ruby_box_0_cost, gm.ruby);
        Assert.True(grades.Count > 1);
    }

    [Fact]
    public void QuestBoard_ProgressPaysOnceAndARefreshUsesACharge()
    {
        // A saved board: slot 0 is a monster hunt one kill short, paying ultimate stones.
        GameManager gm = TestWorld.StartField(("new_quest_tutorial", 1), ("new_quest_type_0", 1),
            ("new_quest_goal_0", 299), ("new_quest_reward_type_0", 3), ("new_quest_type_1", 2),
            ("new_quest_reward_type_1", 1), ("new_quest_type_2", 5), ("new_quest_reward_type_2", 4),
            ("new_quest_reward_type_num_2", 1));
        QuestControl qc = gm.qc;
        Quest hunt = qc.quest[0];
        Assert.Equal(300, hunt.goal_origin);
        Assert.False(qc.obj_alert.activeSelf);
        Commands.Press("Quest.Get_Reward", null);
        Assert.False(hunt.clear_state);

        TestWorld.KillOne(gm);
        Assert.Equal(300, hunt.goal);
        Assert.True(qc.obj_alert.activeSelf);
        int stones = gm.ultimate_stone;
        Commands.Press("Quest.Get_Reward", null);
        Assert.True(hunt.clear_state);
        Assert.Equal(stones + qc.data_reward[(int)Reward_Type.us], gm.ultimate_stone);
        Commands.Press("Quest.Get_Reward", null);
        Assert.Equal(stones + qc.data_reward[(int)Reward_Type.us], gm.ultimate_stone);

        // A new board, confirmed in the buy window, costs one of the ten refreshes.
        Commands.Press("QuestControl.Ask_Get_New_Quest", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(9, qc.refresh_count);
        Assert.False(hunt.clear_state);
        Assert.Equal(0, hunt.goal);
        Assert.NotEqual(qc.quest[0].qt, qc.quest[1].qt);
        Assert.Equal((int)hunt.qt, PlayerPrefs.GetInt("new_quest_type_0"));
    }

    [Fact]
    public void QuestBoard_SizeContractsCountTheKillsOfTheirSize()
    {
        // Slot 0: small monsters one kill short, paying stones; slot 1: medium, slot 2: big. The
        // stage's boss, the first world's, comes after the next kill.
        GameManager gm = TestWorld.StartField(("new_quest_tutorial", 1), ("new_quest_type_0", 8),
            ("new_quest_goal_0", 99), ("new_quest_reward_type_0", 3), ("new_quest_type_1", 9),
            ("new_quest_reward_type_1", 1), ("new_quest_type_2", 10), ("new_quest_reward_type_2", 2),
            ("monster_lv", 10), ("highest_lv", 10), ("kill_count", 9), ("swordsmanship_lv", 15));
        Quest small = gm.qc.quest[0], medium = gm.qc.quest[1], big = gm.qc.quest[2];
        TestWorld.KillOne(gm);
        Assert.Equal(100, small.goal);
        int stones = gm.ultimate_stone;
        Commands.Press("Quest.Get_Reward", null);
        Assert.Equal(stones + gm.qc.data_reward[(int)Reward_Type.us], gm.ultimate_stone);

        // The world's boss is medium, as its BossInfo says.
        TestWorld.WaitForBattle(gm);
        Assert.True(gm.player.mob.is_boss);
        Assert.Equal(0, medium.goal);
        TestWorld.KillOne(gm);
        Assert.Equal(1, medium.goal);
        Assert.Equal(0, big.goal);
    }

    [Fact]
    public void DailyQuests_CountPlayPayOncePerSlotAndAClaimCountsAsAQuestClear()
    {
        // Today's saved quests: kill monsters (499 of 500), attack, clear quests (2 of 3).
        GameManager gm = TestWorld.StartField(("daily_quest_type_0", 1), ("daily_quest_count_0", 499),
            ("daily_quest_type_1", 0), ("daily_quest_type_2", 3), ("daily_quest_count_2", 2), ("ruby", 0));
        DailyQuest dq = gm.daily_quest;
        Assert.Equal("499 / 500", dq.txt_count[0].text);
        TestWorld.KillOne(gm);
        Commands.Press("DailyQuest.Refresh", null);
        Assert.Equal("500 / 500", dq.txt_count[0].text);
        Assert.True(dq.btn_get_reward[0].activeSelf);
        Assert.False(dq.btn_get_reward[2].activeSelf);
        Assert.True(dq.count[0] > 0);

        Commands.Press("DailyQuest.set_current_reward_num", "0");
        Commands.Press("DailyQuest.Get_Reward", null);
        Assert.Equal(100, gm.ruby);
        Assert.Equal("CLEAR", dq.txt_count[0].text);
        Commands.Press("DailyQuest.Get_Reward", null);
        Assert.Equal(100, gm.ruby);

        // The claim was the third quest cleared today: that slot pays too.
        Commands.Press("DailyQuest.Refresh", null);
        Assert.True(dq.btn_get_reward[2].activeSelf);
        Commands.Press("DailyQuest.set_current_reward_num", "2");
        Commands.Press("DailyQuest.Get_Reward", null);
        Assert.Equal(200, gm.ruby);
        gm = TestWorld.RestartField();
        Assert.Equal("CLEAR", gm.daily_quest.txt_count[0].text);
        Assert.Equal("CLEAR", gm.daily_quest.txt_count[2].text);
    }

    [Fact]
    public void DailyQuests_ARerollHidesTheButtonOfAnUnclaimedGoal()
    {
        GameManager gm = TestWorld.StartField(("daily_quest_type_0", 1), ("daily_quest_count_0", 500),
            ("daily_quest_type_1", 0), ("daily_quest_type_2", 3));
        Assert.True(gm.daily_quest.btn_get_reward[0].activeSelf);
        Commands.Press("DailyQuest.Reset_Quest", null);
        Assert.False(gm.daily_quest.btn_get_reward[0].activeSelf);
    }

    [Fact]
    public void Achievements_ReachingALevelPaysItsRubiesOnceAndSetsTheNextGoal()
    {
        GameManager gm = TestWorld.StartField(("total_mob_kill", 99), ("ruby", 0));
        PlayReward kills = gm.pr_mgr.playreward[(int)playreward_type.mob_kill];
        Commands.Press("PlayRewardManager.Open", null);
        Assert.False(kills.clear);
        Commands.Press("PlayReward#2.Get_Reward", null);
        Assert.Equal(0, gm.ruby);

        TestWorld.KillOne(gm);
        Commands.Press("PlayRewardManager.Open", null);
        Assert.True(kills.clear);
        Assert.Equal("100", kills.txt_current_amount.text);
        Commands.Press("PlayReward#2.Get_Reward", null);
        Assert.Equal(gm.ep.data_playreward[0].pr_reward, gm.ruby);
        Assert.Equal(1, PlayerPrefs.GetInt(kills.lv_savename));
        Assert.False(kills.clear);
        Assert.EndsWith(" x" + gm.ep.data_playreward[1].pr_mob_kill.ToString("N0"), kills.txt_info.text);
        Commands.Press("PlayReward#2.Get_Reward", null);
        Assert.Equal(gm.ep.data_playreward[0].pr_reward, gm.ruby);
    }

    [Fact]
    public void Attendance_PaysOncePerServerDayWithTheBlessingAndRefillsTheDay()
    {
        // Two days of blessing left and three quest refreshes.
        GameManager gm = TestWorld.StartField(("ruby", 0), ("new_quest_refresh_count", 3),
            ("DailyReward.daily_reward_count_savename", 2));
        Commands.Press("DailyCheck.Ask_Daily_Check", null);
        Commands.Press("DailyCheck.Start_Daily_Check", null);
        EngineHost.Run(1);
        // 100 rubies a day, 300 more while blessed, day 1's 100 rubies, 500 more on a weekend.
        bool weekend = DateTime.Now.DayOfWeek == DayOfWeek.Saturday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday;
        Assert.Equal(500 + (weekend ? 500 : 0), gm.ruby);
        Assert.Equal("+400", gm.daily_check.txt_reward[0].text);
        Assert.Equal(DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture), PlayerPrefs.GetString("last_daily_reward_date"));
        Assert.Equal(1, PlayerPrefs.GetInt(gm.daily_check.daily_check_savename));
        Assert.Equal(1, gm.dr.daily_reward_count);
        Assert.Equal(10, gm.qc.refresh_count);

        // The same day again pays nothing.
        int ruby = gm.ruby;
        Commands.Press("DailyCheck.Ask_Daily_Check", null);
        Commands.Press("DailyCheck.Start_Daily_Check", null);
        EngineHost.Run(1);
        Assert.Equal(ruby, gm.ruby);
        Assert.Equal(gm.lm.already_got_attendance_reward, gm.mm.txt_instance_message.text);
        Assert.Equal(1, gm.dr.daily_reward_count);
    }

    [Fact]
    public void CashShop_UnpaidGrantsNothingPaidPacksGrantAndSpendingRaisesTheVipTier()
    {
        GameServer.ServerStore.Reset();
        GameManager gm = TestWorld.StartField(("ruby", 0));
        CashManager cash = gm.cash_mgr;
        Assert.False(cash.newbie_pack_locker.activeSelf);
        Commands.Press("CompleteProject.Purchaser.BuyProductID", "newbie_pack");
        EngineHost.Run(0.5f);
        Assert.Equal(0, gm.ruby);
        Assert.False(PlayerPrefs.HasKey(cash.newbie_pack_savename));
        Assert.Equal(0, gm.info.total_cash);
        Assert.Equal("The purchase was not completed.", gm.mm.txt_instance_message.text);

        StandardPurchasingModule.PayForTests = true;
        try
        {
            // The newbie pack: rubies and potions, once (the shop locks it).
            int potions = gm.buff_pwup.ea;
            Commands.Press("CompleteProject.Purchaser.BuyProductID", "newbie_pack");
            EngineHost.Run(0.5f);
            Assert.Equal(300, gm.ruby);
            Assert.Equal(potions + 3, gm.buff_pwup.ea);
            Assert.True(cash.newbie_pack_locker.activeSelf);
            Assert.Equal(3300, gm.info.total_cash);
            Assert.False(cash.vip_active[0]);

            // The biggest monthly pack: one of five buys this month, and VIP tiers 0 and 1.
            Commands.Press("CompleteProject.Purchaser.BuyProductID", "monthly_pack_1812_5");
            EngineHost.Run(0.5f);
            Assert.Equal(300 + cash.data_monthly_pack_ruby[4], gm.ruby);
            Assert.Equal("4 / 5", cash.txt_monthly_pack_buy_count[4].text);
            Assert.Equal(113300, PlayerPrefs.GetInt("total_cash"));
            Assert.True(cash.vip_active[1]);
            Assert.False(cash.vip_active[2]);
            Assert.Equal(200, gm.daily_quest.reward);
            Assert.True(gm.ad_mgr.skip);
            // Each order is reported to the game's server with its price.
            Assert.Contains(GameServer.ServerStore.Purchases, p => p.purchase_value == "110000" && p.iso_code == "KRW");
        }
        finally
        {
            StandardPurchasingModule.PayForTests = false;
        }
    }

    [Fact]
    public void KingsReward_PaysForANewWorldButNotForOneRewardedBefore()
    {
        // A strong sword at stage 10's boss: beating it enters world 2 for the first time.
        GameManager gm = TestWorld.StartField(("monster_lv", 10), ("highest_lv", 10), ("kill_count", 10),
            ("swordsmanship_lv", 300), ("kings_reward_highest_rewarded_stage", 10), ("ruby", 0));
        Assert.True(gm.player.mob.is_boss);
        KillBoss(gm);
        Assert.Equal(100, gm.ruby);
        Assert.Equal("+100", gm.king_reward.txt_reward.text);
        Assert.Equal(12, PlayerPrefs.GetInt("kings_reward_highest_rewarded_stage"));

        // After a rebirth the worlds up to 30 were rewarded already.
        gm = TestWorld.StartField(("monster_lv", 10), ("highest_lv", 30), ("kill_count", 10),
            ("swordsmanship_lv", 300), ("kings_reward_highest_rewarded_stage", 31), ("ruby", 0));
        KillBoss(gm);
        Assert.Equal(11, gm.sm.monster_lv);
        Assert.Equal(0, gm.ruby);
    }

    [Fact]
    public void FieldGifts_ARoyalLetterPaysByAdAPlainOneSoulsAndTheFlyingGemRubies()
    {
        // The royal letter's cooldown ran out: the next letter is royal; its ad plays through.
        GameManager gm = TestWorld.StartField(("MailManager.ad_timer_savename", 0f), ("ruby", 0));
        MailManager mail = gm.mail_mgr;
        EngineHost.Run(21);
        Assert.True(mail.obj_mail.activeSelf);
        Assert.True(mail.king);
        Assert.True(mail.obj_king_menu.activeSelf);
        Commands.Press("MailManager.Open_Mail", null);
        Assert.Equal("50", mail.txt_reward.text);
        Commands.Press("AdsManager.Show_Rewarded_Ad", null);
        Assert.Equal(50, gm.ruby);
        Assert.Equal(1, PlayerPrefs.GetInt("total_ad_view"));
        Assert.False(mail.obj_window.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("total_mail"));
        Assert.Equal(1, gm.daily_quest.count[6]);

        // Then letters every 10-20 s, royal ones now rare; a plain one pays three drops of souls.
        while (!mail.obj_mail.activeSelf || mail.king)
        {
            if (mail.obj_mail.activeSelf)
            {
                Commands.Press("MailManager.Close", null);
            }
            EngineHost.Run(1);
        }
        Commands.Press("MailManager.Open_Mail", null);
        BigInteger soul = gm.soul;
        BigInteger reward = gm.no_buffed_drop_soul * 3;
        Commands.Press("MailManager.Get_Reward", null);
        Assert.Equal((soul + reward).ToString(), gm.soul.ToString());
        Assert.Equal(2, PlayerPrefs.GetInt("total_mail"));

        // The gem flies by after 60-69 s; catching it pays 3-7 rubies (and may ask the bot check,
        // whose answer pays 15).
        while (!gm.rubyfly.obj_rubyfly.activeSelf)
        {
            EngineHost.Run(1);
        }
        Commands.Press("RubyFly.Get_Fly", null);
        int bonus = 0;
        if (gm.bc.win_bot_checker.activeSelf)
        {
            EnterCode(ShownCode(gm.bc));
            bonus = 15;
        }
        Assert.InRange(gm.ruby, 53 + bonus, 57 + bonus);
        Assert.Equal(1, gm.info.total_rubyfly);
        Assert.False(gm.rubyfly.obj_rubyfly.activeSelf);
    }

    [Fact]
    public void RubyShop_TicketsUpToTheirCapAndHourglassSoulsWhileRubiesLast()
    {
        GameManager gm = TestWorld.StartField(("ruby", 450), ("RiftDungeonManager.rift_ticket_savename", 0),
            ("RpDungeonManager.rp_ticket_savename", 0), ("rp_ticket_buy_count", 1));
        ShopManager shop = gm.shop_mgr;
        Commands.Press("ShopManager.Ask_Buy_Rift_Ticket", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(5, gm.rift_mgr.rift_ticket);
        Assert.Equal(350, gm.ruby);
        // Full: no second buy.
        Commands.Press("ShopManager.Ask_Buy_Rift_Ticket", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(350, gm.ruby);
        Assert.Equal(gm.lm.ticket_full, gm.mm.txt_instance_message.text);

        // RP dungeon tickets: five a buy, limited buys a day.
        Commands.Press("ShopManager.Ask_Buy_Rp_Dun_Ticket", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(5, gm.rp_dun_mgr.rp_ticket);
        Assert.Equal(250, gm.ruby);
        Assert.Equal(0, PlayerPrefs.GetInt("rp_ticket_buy_count"));

        // The hourglass tab shows the souls of that many kills; buying one pays them.
        Commands.Press("ShopManager.SandWatch_Refresh", null);
        BigInteger souls = gm.no_buffed_drop_soul * shop.data_sandwatch_kill[0];
        Assert.EndsWith(gm.bigIntStringfier.ConverToAbridgedStr(souls), shop.sandwatch[0].txt_info.text);
        BigInteger soul = gm.soul;
        Commands.Press("ShopManager.set_current_sandwatch_num", "0");
        Commands.Press("ShopManager.Ask_Buy_SandWatch", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(200, gm.ruby);
        Assert.Equal((soul + souls).ToString(), gm.soul.ToString());
        Commands.Press("ShopManager.set_current_sandwatch_num", "1");
        Commands.Press("ShopManager.Ask_Buy_SandWatch", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(0, gm.ruby);
        soul = gm.soul;
        Commands.Press("ShopManager.Ask_Buy_SandWatch", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);
        Assert.Equal(soul.ToString(), gm.soul.ToString());
    }

    [Fact]
    public void ServerGifts_ItemsWaitingAreReceivedOnceAndGemChangesAreClaimed()
    {
        GameServer.ServerStore.Reset();
        GameManager gm = TestWorld.StartField(("ruby", 100));
        string id = PlayerPrefs.GetString("id");
        GameServer.ServerStore.AddItem(id, "ruby", 300);
        GameServer.ServerStore.AddItem(id, "us", 20);
        Commands.Press("Send_Item.Get_Item", null);
        EngineHost.Run(0.5f);
        Assert.Equal(400, gm.ruby);
        Assert.Equal(20, gm.ultimate_stone);
        Assert.Equal("복구 아이템 수령이 완료되었습니다", gm.mm.txt_instance_message.text);
        Commands.Press("Send_Item.Get_Item", null);
        EngineHost.Run(0.5f);
        Assert.Equal(400, gm.ruby);
        Assert.Equal("복구 받을 아이템이 없습니다", gm.mm.txt_instance_message.text);

        // A grant waits for the claim button; a deduction is taken at once when affordable.
        RubyChanger changer = Object.FindObjectOfType<RubyChanger>();
        Assert.False(changer.btn_get_ruby.activeSelf);
        GameServer.ServerStore.AddRubyChange(id, 150);
        Commands.Press("RubyChanger.Start_Check", null);
        EngineHost.Run(0.5f);
        Assert.True(changer.btn_get_ruby.activeSelf);
        Assert.Equal("150", changer.txt_ruby.text);
        Assert.Equal(400, gm.ruby);
        Commands.Press("RubyChanger.Get_Ruby_Change", null);
        EngineHost.Run(0.5f);
        Assert.Equal(550, gm.ruby);
        GameServer.ServerStore.AddRubyChange(id, -50);
        Commands.Press("RubyChanger.Start_Check", null);
        EngineHost.Run(0.5f);
        Assert.Equal(500, gm.ruby);
        Commands.Press("RubyChanger.Start_Check", null);
        EngineHost.Run(0.5f);
        Assert.Equal(500, gm.ruby);

        // A record the server keeps for this player is applied after the items, and the field
        // reloads with it; its abridged souls are read with a dot, also where a comma marks
        // decimals.
        PlayerData record = gm.cloud.GetCurrentPlayerData();
        record.ruby = 777;
        record.stage = 3;
        record.soul = "1.5B";
        GameServer.ServerStore.SaveUserData(id, "user_status", JsonUtility.ToJson(record));
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Commands.Press("Send_Item.Get_Item", null);
            EngineHost.Run(6);
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
        gm = GameManager.instance;
        Assert.Equal(777, gm.ruby);
        Assert.Equal(3, gm.sm.monster_lv);
        Assert.Equal("1500000", gm.soul.ToString());
        GameServer.ServerStore.Reset();
    }

    [Fact]
    public void Services_VersionCheckPlayTimeTapCapAndPushSwitch()
    {
        // At a boss (long-lived), with an hour, two minutes and five seconds played.
        GameManager gm = TestWorld.StartField(("monster_lv", 10), ("highest_lv", 10), ("kill_count", 10),
            ("DevManager.play_time_savename", 3725));
        Assert.True(gm.gpgs.is_gpgs_login);
        // The server's version is this app's: play goes on.
        Commands.Press("Version_Check.CheckVersion", null);
        EngineHost.Run(0.5f);
        Assert.Equal(player_state.battle, gm.player.ps);
        Assert.Equal(1f, Time.timeScale);

        // Play time counts seconds, saves them and shows hours : minutes : seconds.
        int played = gm.dev_mgr.new_playtime;
        Assert.InRange(played, 3725 + 3, 3725 + 8);
        EngineHost.Run(3);
        Assert.Equal(played + 3, PlayerPrefs.GetInt(gm.dev_mgr.play_time_savename));
        Assert.Equal(string.Format("01 : 02 : {0:00}", played + 3 - 3720), gm.info.info_total_play_time.text);

        // At most 20 taps a second count (the anti-macro cap); the counter shows them.
        BigInteger touches = gm.info.total_touch;
        for (int i = 0; i < 25; i++)
        {
            Commands.Tap("Attack");
        }
        Assert.Equal((touches + 20).ToString(), gm.info.total_touch.ToString());
        EngineHost.Run(1.1f);
        Assert.Equal("20/s", gm.dev_mgr.txt_touch.text);
        Commands.Tap("Attack");
        Assert.Equal((touches + 21).ToString(), gm.info.total_touch.ToString());

        // Push messages switched off stay off on the next start.
        Commands.Press("FCM.SetPushActive", "false");
        gm = TestWorld.RestartField();
        Assert.Equal(0, PlayerPrefs.GetInt("push_permission"));
        Assert.False(Firebase.Messaging.FirebaseMessaging.TokenRegistrationOnInitEnabled);
    }

    [Theory]
    [InlineData("2.0")]
    [InlineData("2.0.6")]
    public void VersionCheck_ANewerServerVersionStopsPlay(string version)
    {
        GameManager gm = TestWorld.StartField(() => System.IO.File.WriteAllText(System.IO.Path.Combine(
            Application.persistentDataPath, GameServer.ServerStore.FileName), "{\"current_version\": \"" + version + "\"}"));
        Assert.Equal(player_state.stop, gm.player.ps);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Object.FindObjectOfType<Version_Check>().win_version.activeSelf);
    }

    [Fact]
    public void Push_RubyPaysOnceAndStillPaysAfterTheFieldReloads()
    {
        GameManager gm = TestWorld.StartField(("ruby", 0));
        Commands.Push("push_id=gift1 push_type=Unique receive_cooltime=1 ruby=100");
        EngineHost.Run(1);
        Assert.Equal(100, gm.ruby);
        Commands.Push("push_id=gift1 push_type=Unique receive_cooltime=1 ruby=100");
        EngineHost.Run(1);
        Assert.Equal(100, gm.ruby);
        Assert.Equal("이미 사용된 푸시 알림이거나 , 해당 푸시 알림이 유효하지 않습니다. ", gm.mm.txt_message_info.text);

        // A language change reloads the field; the next push still pays.
        Commands.Press("GameManager.Change_Language", null);
        EngineHost.Run(6);
        gm = GameManager.instance;
        Commands.Push("push_id=gift2 push_type=Unique receive_cooltime=1 ruby=50");
        EngineHost.Run(1);
        Assert.Equal(150, gm.ruby);
    }

    [Fact]
    public void EventShop_SpendsEventItemsWithinEachItemsBuyLimit()
    {
        GameManager gm = TestWorld.StartField(("event201903_eventitem", 150), ("ruby", 0),
            ("event201903_buycount_7", 4));
        Event201902 ev = Object.FindObjectOfType<Event201902>();
        Commands.Press("Event201902.BuyReward", "4");
        Assert.Equal(200, gm.ruby);
        Assert.Equal(100, PlayerPrefs.GetInt("event201903_eventitem"));
        Assert.Equal(1, PlayerPrefs.GetInt("event201903_buycount_4"));
        Assert.EndsWith("9 / 10</color>", ev.eventStore[4].txt_info.text);

        // The last of five: ten ultimate stones; then the item is sold out.
        Commands.Press("Event201902.BuyReward", "7");
        Assert.Equal(10, gm.ultimate_stone);
        Assert.Equal(0, ev.eventItem);
        Assert.EndsWith("0 / 5</color>", ev.eventStore[7].txt_info.text);
        Commands.Press("Event201902.BuyReward", "4");
        Assert.Equal(200, gm.ruby);
        Assert.Equal(gm.lm.not_enough_metarial, gm.mm.txt_instance_message.text);
    }

    [Fact]
    public void SpecialEvent_TheDataEventShowsItsIconAndItsQuestPaysOnce()
    {
        // The shipped dump: one running event whose quest asks the 10 event coins held.
        GameManager gm = TestWorld.StartField(("ruby", 0));
        SpecialEventManager sem = SpecialEventManager.instance;
        Assert.Equal(1, sem.EventIconLayoutGroupParent.childCount);
        Commands.Tap("icon_prefab(Clone)");
        Assert.True(sem.EventPanel.activeSelf);
        Assert.Equal("X 10", Commands.Show("cur_item_count"));
        Commands.Tap("reward_btn");
        Assert.Equal(100, gm.ruby);
        Assert.True(sem.curEventDump.EventQuestArray[0].EventQuestContentArray[0].isCompleted);
        Assert.Null(GameObject.Find("reward_btn"));
    }

    [Fact]
    public void OldQuest_PlayTimeGoalPaysAndRubiesChangeTheQuest()
    {
        // The one-quest board: play 600 s (grade 0), 590 s done.
        GameManager gm = TestWorld.StartField(("quest_kind_num", 4), ("quest_grade", 0),
            ("QuestManager.play_time_save", 590f), ("ruby", 25));
        QuestManager qm = gm.qm;
        Assert.False(qm.obj_reward.activeSelf);
        EngineHost.Run(6);
        Assert.True(qm.obj_reward.activeSelf);
        BigInteger rp = gm.rm.rp;
        Commands.Press("QuestManager.Get_Reward", null);
        // Nine times in ten RP of the highest stage's row, else 5 rubies.
        Assert.True(gm.rm.rp > rp || gm.ruby == 30);
        Assert.Equal(1, PlayerPrefs.GetInt("total_quest_clear"));
        Assert.False(qm.obj_reward.activeSelf);

        // Another quest for 20 rubies; not without them.
        int ruby = gm.ruby;
        Commands.Press("QuestManager.Quest_Change", null);
        Assert.Equal(ruby - 20, gm.ruby);
        Commands.Press("QuestManager.Quest_Change", null);
        Assert.Equal(ruby - 20, gm.ruby);
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);
    }

    // The keypad: each key sets its digit, then checks the code so far.
    static void EnterCode(string code)
    {
        foreach (char c in code)
        {
            Commands.Press("BotChecker.set_select_num", c.ToString());
            Commands.Press("BotChecker.Select_Number", null);
        }
    }

    // The code as the checker shows it, digit by digit.
    static string ShownCode(BotChecker bc)
    {
        string code = "";
        foreach (var digit in bc.txt_answer_num)
        {
            code += digit.text;
        }
        return code;
    }

    // Taps until the stage's boss dies.
    static void KillBoss(GameManager gm)
    {
        int stage = gm.sm.monster_lv;
        while (gm.sm.monster_lv == stage)
        {
            Commands.Tap("Attack");
            EngineHost.Run(0.1f);
        }
    }
}
