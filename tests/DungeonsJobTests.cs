/*
 * Each test seeds a save through the setup lambda given to TestWorld.StartField, then drives the
 * game as a player would. Commands.Press calls a named handler, Commands.Tap taps a named control,
 * and EngineHost.Run advances game time. The assertions read the managers' fields, shown texts and
 * PlayerPrefs keys. TestWorld.RestartField reloads from those saves and hands back a new
 * GameManager, so later checks must use the returned instance. TapUntil and BuyTicketOnEntry at
 * the end hold the two recurring steps: repeated attacking and the ruby refill offered on an empty
 * ticket box.
 */
using System;
using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The dungeons' jobs, from the title into the field and on through the dungeons' own buttons:
// rift, essence cave, bounty hunt and its badges, ultimate-stone mine, tower, the hub's
// auto-repeat, the stage ranking and the town.
public class DungeonsJobTests
{
    [Fact]
    public void Rift_EnterAndFiftyKillsPayShardsKeepTheRecordAndNextGoesOneStageOn()
    {
        GameManager gm = TestWorld.StartField(() =>
        {
            // Stage 130 clears the rift's stage 75 requirement, which the stage-74 test shows is
            // refused.
            PlayerPrefs.SetInt("highest_lv", 130);
            PlayerPrefs.SetInt("Stat_Atk.savename", 200);
        });
        RiftDungeonManager rift = gm.rift_mgr;
        // With no rift record saved, raising the stage is refused and the stage stays at 0.
        Commands.Press("RiftDungeonManager.Rift_Stage_Up", null);
        Assert.Equal(0, rift.rift_stage);

        Commands.Press("RiftDungeonManager.Enter_Rift_Dungeon", null);
        EngineHost.Run(3);
        Assert.Equal(SpawnManager.game_type.rift, gm.sm.gt);
        // Entering spends one ticket, so the starting box of 5 seen in the stage-74 test drops to
        // 4.
        Assert.Equal(4, rift.rift_ticket);
        TapUntil(() => rift.win_rift_clear.activeSelf, 400);
        Assert.Equal(50, gm.sm.rift_kill_count);
        // 5 + stage 0 + no job bonus.
        Assert.Equal(5, rift.rfp);
        Assert.Equal("+5", rift.txt_rift_reward.text);
        // Clearing stage 0 stores 0 as the record, which is what lets Next_Rift move on.
        Assert.Equal(0, PlayerPrefs.GetInt(rift.highest_rift_stage_savename));

        // The record of stage 0 opens stage 1, whose keepers have that row's rift HP.
        Commands.Press("RiftDungeonManager.Next_Rift", null);
        EngineHost.Run(3);
        Assert.Equal(1, rift.rift_stage);
        // Next_Rift is a new entry and spends a second ticket: 4 becomes 3.
        Assert.Equal(3, rift.rift_ticket);
        Assert.Equal(0, gm.sm.rift_kill_count);
        // The sheet value is a string, so it is parsed into a BigInteger and both sides are
        // compared as text.
        Assert.Equal(new BigInteger(gm.ep.list_zip_data_monster[1].rift_mob_hp).ToString(), gm.player.mob.hp_origin.ToString());
        // The clock is full again for the new run, so it is still above 90 s after 3 s of loading.
        Assert.True(rift.rift_time > 90f);
    }

    [Fact]
    public void Rift_QuickRunsPayTheRecordPerTicketForRubiesAndFieldKillsDropTickets()
    {
        GameManager gm = TestWorld.StartField(() =>
        {
            PlayerPrefs.SetInt("highest_lv", 130);
            PlayerPrefs.SetInt("ruby", 400);
            PlayerPrefs.SetInt("RiftDungeonManager.highest_rift_stage_savename", 3);
            PlayerPrefs.SetInt("RiftDungeonManager.rift_ticket_savename", 3);
            // The ticket drop timer ran out before the save.
            PlayerPrefs.SetFloat("rift_ticket_time", -1f);
        });
        RiftDungeonManager rift = gm.rift_mgr;

        // One ticket, 20 rubies: 5 + record 3.
        Commands.Press("RiftDungeonManager.Fast_Run", null);
        // A quick run pays 5 plus the saved record of 3, so rfp goes from 0 to 8 and one ticket is
        // used.
        Assert.Equal(8, rift.rfp);
        Assert.Equal(380, gm.ruby);
        Assert.Equal(2, rift.rift_ticket);

        // Every ticket, 350 rubies; paid once the tickets have drained.
        Commands.Press("RiftDungeonManager.Full_Fast_Run", null);
        // The cover stays up while the two remaining tickets drain, and one second of engine time
        // takes it down.
        Assert.True(gm.img_cover.activeSelf);
        EngineHost.Run(1);
        // The two remaining tickets pay 8 each, so 8 + 16 = 24. The rubies fall 380 - 350 = 30.
        Assert.Equal(24, rift.rfp);
        Assert.Equal(30, gm.ruby);
        Assert.Equal(0, rift.rift_ticket);
        Assert.False(gm.img_cover.activeSelf);

        // No ticket, then too few rubies: nothing is paid or spent.
        Commands.Press("RiftDungeonManager.Fast_Run", null);
        // Both refusals are read from the shared instance message, each one checked right after
        // its own press.
        Assert.Equal(gm.lm.not_enough_ticket, gm.mm.txt_instance_message.text);
        Commands.Press("RiftDungeonManager.Full_Fast_Run", null);
        Assert.Equal(gm.lm.not_enough_ruby, gm.mm.txt_instance_message.text);
        Assert.Equal(24, rift.rfp);
        Assert.Equal(30, gm.ruby);

        // A monster killed in the field drops the ticket, and the drop timer starts again.
        int kills = gm.sm.kill_count;
        // Because the saved drop timer is negative, the first field kill drops a ticket, taking
        // the box from 0 to 1, and restarts the timer.
        TapUntil(() => gm.sm.kill_count > kills, 100);
        Assert.Equal(1, rift.rift_ticket);
        Assert.False(gm.mm.monster_rift_ticket_drop);
        Assert.True(gm.mm.rift_ticket_time > 0f);
    }

    [Fact]
    public void RpDungeon_TenKillsPayTheStagesRpAndAQuickRunPaysTheSame()
    {
        GameManager gm = TestWorld.StartField(() =>
        {
            PlayerPrefs.SetInt("highest_lv", 130);
            PlayerPrefs.SetInt("ruby", 100);
        });
        RpDungeonManager rp = gm.rp_dun_mgr;
        // The expected reward is taken from the stage-130 row before entering. BigInteger division
        // by 13 drops any remainder.
        string reward = (new BigInteger(gm.ep.data_rp[130].rp_acc) / 13).ToString();

        Commands.Press("RpDungeonManager.Enter_Dungeon", null);
        EngineHost.Run(1);
        Assert.Equal(SpawnManager.game_type.rp_dungeon, gm.sm.gt);
        Assert.Equal(4, rp.rp_ticket);
        // The budget is 2500 taps because ten kills of these monsters take far more taps than the
        // rift needed.
        TapUntil(() => rp.obj_rp_dun_end.activeSelf, 2500);
        Assert.Equal(10, rp.rp_dun_kill_count);
        Assert.Equal(reward, gm.rm.rp.ToString());
        Assert.Equal("+" + reward, rp.txt_rp_dun_reward.text);

        Commands.Press("RpDungeonManager.Exit_Dungeon", null);
        EngineHost.Run(3);
        Assert.Equal(SpawnManager.game_type.field, gm.sm.gt);
        Commands.Press("RpDungeonManager.Fast_Run", null);
        // A quick run after the cleared run pays the same amount again, so rp doubles. It costs 20
        // rubies (100 to 80) and one ticket (4 to 3).
        Assert.Equal((new BigInteger(reward) * 2).ToString(), gm.rm.rp.ToString());
        Assert.Equal(80, gm.ruby);
        Assert.Equal(3, rp.rp_ticket);
    }

    [Fact]
    public void Bounty_KillPaysJoinAndKillRewardsAndUnlocksEscapePaysTheJoinRewardAndKeepsTheDamage()
    {
        GameManager gm = TestWorld.StartField(() =>
        {
            PlayerPrefs.SetInt("highest_lv", 300);
            PlayerPrefs.SetInt("BountyHuntManager.ticket_lv_savename", 2);
            PlayerPrefs.SetInt("BountyHuntManager.ticket_savename", 2);
        });
        BountyHuntManager bhm = gm.bhm;
        // Rows 0 and 1 of the bounty sheet supply the expected rewards and hit points for levels 0
        // and 1.
        Bounty_Data level0 = gm.ep.data_bounty[0], level1 = gm.ep.data_bounty[1];

        Commands.Press("BountyHuntManager.Enter_BountyHunt", null);
        EngineHost.Run(3);
        Assert.Equal(SpawnManager.game_type.bounty_hunt, gm.sm.gt);
        TapUntil(() => bhm.win_over.activeSelf, 400);
        Assert.Equal("succes!", bhm.txt_over_title.text);
        // A kill pays both the join and the kill reward of level 0.
        Assert.Equal((level0.bounty_join_reward + level0.bounty_kill_reward).ToString(), bhm.bp.ToString());
        // The stored record stays 0 after the level-0 kill.
        Assert.Equal(0, PlayerPrefs.GetInt(bhm.highest_lv_savename));
        // After a kill, the saved hit points for level 0 are the sheet's full value.
        Assert.Equal(level0.bounty_mob_hp, PlayerPrefs.GetString(bhm.bounty[0].mob_hp_savename));

        // The next level: one blow, then the target escapes when the 30 s run out.
        Commands.Press("BountyHuntManager.set_current_lv", "1");
        Commands.Press("BountyHuntManager.Enter_BountyHunt", null);
        EngineHost.Run(3);
        // Two tickets were seeded and both entries each used one.
        Assert.Equal(0, bhm.ticket);
        BigInteger full = gm.player.mob.hp;
        Commands.Tap("Attack");
        // One tap, then 30 s with no more attacks, lets the target's timer run out.
        EngineHost.Run(30);
        Assert.Equal("failed...", bhm.txt_over_title.text);
        // The escape adds only level 1's join reward on top of what level 0 paid.
        Assert.Equal((level0.bounty_join_reward + level0.bounty_kill_reward + level1.bounty_join_reward).ToString(), bhm.bp.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt(bhm.highest_lv_savename));
        // The damage from the single tap is stored as a string key, so it is parsed to compare
        // against the full hit points.
        BigInteger saved = new BigInteger(PlayerPrefs.GetString(bhm.bounty[1].mob_hp_savename));
        Assert.True(saved < full);

        // The next try at that level starts from the damage done.
        gm = TestWorld.RestartField();
        Commands.Press("BountyHuntManager.Enter_BountyHunt", null);
        // With no ticket the entry is refused, yet the current level 1 and its saved hit points
        // are already loaded.
        Assert.Equal(gm.lm.not_enough_ticket, gm.bhm.npc_talk.txt_line.text);
        Assert.Equal(1, gm.bhm.current_lv);
        Assert.Equal(saved.ToString(), gm.bhm.bounty[1].mob_hp.ToString());
    }

    [Fact]
    public void BountyBadges_BuyAndLevelUpCostHunterCoinsAndAResetRefundsThem()
    {
        GameManager gm = TestWorld.StartField(() =>
        {
            PlayerPrefs.SetString("BountyHuntManager.bp_savename", "40000");
            PlayerPrefs.SetInt("ruby", 600);
        });
        BountyStore store = gm.bhm.store;
        BountyBadge badge = store.badge[0];
        // The first badge's price is row 0's cost, a string parsed as an int.
        int first = int.Parse(gm.ep.data_bounty[0].bounty_badge_cost);
        Assert.Equal(first.ToString(), store.current_cost.ToString());

        Commands.Press("BountyBadge.Open_Buy_Msg", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(1, badge.badge_lv);
        Assert.Equal((40000 - first).ToString(), gm.bhm.bp.ToString());
        // Once the first badge is bought, the store's price moves on to row 1's cost.
        Assert.Equal(gm.ep.data_bounty[1].bounty_badge_cost, store.current_cost.ToString());

        // Level L to L+1 costs L x 500; ten at once cost levels 2..11.
        Commands.Press("BountyBadge.Open_LvUp_Msg", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(2, badge.badge_lv);
        // The switch makes the next level-up button buy ten levels, which the label shows as x10.
        Commands.Press("BountyBadge.SwitchLvUpRepeat", null);
        Assert.Equal("x10", badge.txt_lvUpRepeat.text);
        Commands.Press("BountyBadge.Open_LvUp_Msg", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(12, badge.badge_lv);
        // Level 1 to 2 costs 1 × 500. Levels 2 through 11 sum to 65, and 65 × 500 = 32500.
        int left = 40000 - first - 500 - 32500;
        Assert.Equal(left.ToString(), gm.bhm.bp.ToString());
        // Each badge level is saved under the store's key followed by the badge index.
        Assert.Equal(12, PlayerPrefs.GetInt(store.badge_lv_savename + 0));

        // The next ten cost more than is left: refused.
        Commands.Press("BountyBadge.Open_LvUp_Msg", null);
        // The next ten would cost (12 + ... + 21) × 500 = 82500, far more than the few thousand
        // coins left.
        Assert.Equal(gm.lm.not_enough_hunter_coin, gm.mm.txt_instance_message.text);
        Assert.Equal(12, badge.badge_lv);

        // 500 rubies take every badge back and refund all the coins they cost.
        Commands.Press("BountyStore.Open_Reset_Badge", null);
        Commands.Tap("btn_buymsg_buy");
        Assert.Equal(0, badge.badge_lv);
        // The reset refunds the first purchase as well as every level, bringing the coins back to
        // exactly 40000. The 500-ruby cost takes the rubies from 600 to 100.
        Assert.Equal("40000", gm.bhm.bp.ToString());
        Assert.Equal(100, gm.ruby);
        Assert.Equal(first.ToString(), store.current_cost.ToString());
    }

    [Fact]
    public void JewelDungeon_TenKillsFillTheGaugeForTenUltimateStones()
    {
        GameManager gm = TestWorld.StartField();
        JewelDungeon jd = gm.jd;

        Commands.Press("JewelDungeon.Enter", null);
        EngineHost.Run(1);
        Assert.Equal(SpawnManager.game_type.jewel_dungeon, gm.sm.gt);
        // A fresh save holds two mine tickets, and entering spends one.
        Assert.Equal(1, jd.jd_ticket);
        Assert.Equal(1, jd.dungeon_crawl_count);
        TapUntil(() => jd.win_clear.activeSelf, 2500);
        // The fresh save starts with no ultimate stones, so the whole gauge pays exactly ten, and
        // the same ten are saved.
        Assert.Equal(10, gm.ultimate_stone);
        Assert.Equal(1, PlayerPrefs.GetInt(jd.boss_kill_savename));
        Assert.Equal(10, PlayerPrefs.GetInt("ultimate_stone"));

        // The pickaxe costs rift points: with none it stays at its level.
        Commands.Press("JewelDungeon.LvUp_Pickaxe", null);
        // A fresh save has no rift points, so the pickaxe level-up is refused.
        Assert.Equal(1, jd.pickaxe_lv);
    }

    [Fact]
    public void Tower_FirstClearPaysTheFloorsRewardARepeatPaysExpAndTheClockFailsARun()
    {
        GameManager gm = TestWorld.StartField(() => PlayerPrefs.SetInt("Stat_Atk.savename", 200));
        TowerDungeonManager tower = TowerDungeonManager.instance;
        DataTowerDungeonReward floor1 = gm.ep.data_TowerDungeonReward[1];
        // Floor 1's reward kind is exp, which is why the first clear shows up in gm.exp.
        Assert.Equal("exp", floor1.rewardKind);

        Commands.Press("TowerDungeonManager.EnterDungeon", null);
        EngineHost.Run(3);
        Assert.Equal(SpawnManager.game_type.tower, gm.sm.gt);
        Assert.Equal(4, tower.towerDungeonTicketCount);
        TapUntil(() => tower.winClear.activeSelf, 300);
        Assert.Equal("Clear!!", tower.txtResult.text);
        // The fresh save has no exp, so the first clear's reward alone equals floor 1's amount.
        Assert.Equal(int.Parse(floor1.rewardAmount), gm.exp);
        Assert.Equal(1, PlayerPrefs.GetInt(tower.HIGHEST_FLOOR_SAVENAME));

        // Floor 1 again pays the repeat reward.
        Commands.Press("TowerDungeonManager.EnterDungeon", null);
        EngineHost.Run(3);
        TapUntil(() => tower.winClear.activeSelf, 300);
        // The repeat clear adds a flat 50000 exp on top of the first reward.
        Assert.Equal(int.Parse(floor1.rewardAmount) + 50000, gm.exp);

        // Left alone, floor 2's guards outlast the 30 s clock: failed, and the record stays.
        Commands.Press("TowerDungeonManager.EnterNextDungeon", null);
        // 33 s covers 3 s of loading plus the 30 s clock.
        EngineHost.Run(33);
        Assert.Equal(2, tower.curFloor);
        Assert.Equal("Failed..", tower.txtResult.text);
        // A failed floor 2 leaves the record at 1.
        Assert.Equal(1, tower.highestFloor);
        // Three entries with two clears are counted separately in their own saved keys.
        Assert.Equal(2, PlayerPrefs.GetInt(tower.CLEAR_COUNT_SAVENAME));
        Assert.Equal(3, PlayerPrefs.GetInt(tower.ENTER_COUNT_SAVENAME));
    }

    [Fact]
    public void DungeonLoop_ForVipRepeatsARunWhileTicketsLastThenAutoExitReturnsToTheField()
    {
        GameManager gm = TestWorld.StartField(() =>
        {
            PlayerPrefs.SetInt("highest_lv", 300);
            // This save has total_cash set, unlike the stage-74 test where the loop switch is
            // refused.
            PlayerPrefs.SetInt("total_cash", 400000);
            PlayerPrefs.SetInt("Stat_Atk.savename", 200);
            PlayerPrefs.SetInt("BountyHuntManager.ticket_lv_savename", 2);
            PlayerPrefs.SetInt("BountyHuntManager.ticket_savename", 2);
        });
        DungeonManager dm = gm.dungeon_mgr;
        Commands.Press("DungeonManager.Switch_Dungeon_Loop", null);
        Commands.Press("DungeonManager.Switch_Auto_Exit", null);
        Assert.True(dm.dungeon_loop);
        Assert.True(dm.auto_exit);
        // The loop choice is saved as an int flag.
        Assert.Equal(1, PlayerPrefs.GetInt("dungeon_loop"));

        Commands.Press("BountyHuntManager.Enter_BountyHunt", null);
        EngineHost.Run(3);
        TapUntil(() => gm.bhm.win_over.activeSelf, 100);
        // A second later the next run has begun on the last ticket.
        EngineHost.Run(1.5f);
        Assert.Equal(0, gm.bhm.ticket);
        Assert.False(gm.bhm.win_over.activeSelf);
        EngineHost.Run(2);
        TapUntil(() => gm.bhm.win_over.activeSelf, 100);
        // After the second run the box is empty, so auto exit returns to the field.
        EngineHost.Run(3);
        Assert.Equal(SpawnManager.game_type.field, gm.sm.gt);
        // Each of the two level-0 kills paid join plus kill.
        int paid = 2 * (gm.ep.data_bounty[0].bounty_join_reward + gm.ep.data_bounty[0].bounty_kill_reward);
        Assert.Equal(paid.ToString(), gm.bhm.bp.ToString());
    }

    [Fact]
    public void Dungeons_BelowTheirStageOrWithoutVipNothingOpens()
    {
        // Stage 74 is below all three entry stages: 75, 125 and 250.
        GameManager gm = TestWorld.StartField(() => PlayerPrefs.SetInt("highest_lv", 74));

        Commands.Press("RiftDungeonManager.Enter_Rift_Dungeon", null);
        // The rift's message has a space after the number; the rp and bounty messages below do
        // not.
        Assert.Equal("75 " + gm.lm.stage_require, gm.mm.txt_instance_message.text);
        // The quick run is refused as well, which leaves the rift points at 0 below.
        Commands.Press("RiftDungeonManager.Fast_Run", null);
        Commands.Press("RpDungeonManager.Enter_Dungeon", null);
        Assert.Equal("125" + gm.lm.stage_require, gm.mm.txt_instance_message.text);
        Commands.Press("BountyHuntManager.Enter_BountyHunt", null);
        Assert.Equal("250" + gm.lm.stage_require, gm.bhm.npc_talk.txt_line.text);
        // Three seconds pass so that any dungeon load would have happened; the field and every
        // ticket count are unchanged.
        EngineHost.Run(3);
        Assert.Equal(SpawnManager.game_type.field, gm.sm.gt);
        Assert.Equal(5, gm.rift_mgr.rift_ticket);
        Assert.Equal(0, gm.rift_mgr.rfp);
        Assert.Equal(5, gm.rp_dun_mgr.rp_ticket);
        Assert.Equal(1, gm.bhm.ticket);

        // Auto-repeat is a VIP perk.
        Commands.Press("DungeonManager.Switch_Dungeon_Loop", null);
        Assert.False(gm.dungeon_mgr.dungeon_loop);
        Assert.Equal(0, PlayerPrefs.GetInt("dungeon_loop"));
    }

    [Fact]
    public void Dungeons_WithoutTicketsRubiesBuyMoreUpToTheirCapsAndLimits()
    {
        GameManager gm = TestWorld.StartField(() =>
        {
            PlayerPrefs.SetInt("highest_lv", 300);
            PlayerPrefs.SetInt("ruby", 1000);
            PlayerPrefs.SetInt("RiftDungeonManager.rift_ticket_savename", 0);
            PlayerPrefs.SetInt("RpDungeonManager.rp_ticket_savename", 0);
            // Each dungeon's ticket save is emptied so that every entry below offers a refill.
            PlayerPrefs.SetInt("BountyHuntManager.ticket_savename", 0);
            PlayerPrefs.SetInt("JewelDungeon.jd_ticket_savename", 0);
            PlayerPrefs.SetInt("tower_dungeon_ticket_count", 0);
            // The mine's five refills were bought already.
            PlayerPrefs.SetInt("JewelDungeon.refill_count_savename", 5);
        });

        BuyTicketOnEntry("RiftDungeonManager.Enter_Rift_Dungeon");
        // The rift refill fills the box to 5 for 100 rubies: 1000 to 900.
        Assert.Equal(5, gm.rift_mgr.rift_ticket);
        Assert.Equal(900, gm.ruby);
        BuyTicketOnEntry("RpDungeonManager.Enter_Dungeon");
        Assert.Equal(5, gm.rp_dun_mgr.rp_ticket);
        // The rp refill also fills to 5 for 100 rubies, and the shop's buy count is 4 afterwards.
        Assert.Equal(4, gm.shop_mgr.rp_ticket_buy_count);
        Assert.Equal(800, gm.ruby);
        BuyTicketOnEntry("BountyHuntManager.Enter_BountyHunt");
        // A bounty refill gives one ticket for 50 rubies and counts one refill.
        Assert.Equal(1, gm.bhm.ticket);
        Assert.Equal(1, PlayerPrefs.GetInt(gm.bhm.refill_savename));
        Assert.Equal(750, gm.ruby);
        BuyTicketOnEntry("TowerDungeonManager.EnterDungeon");
        Assert.Equal(1, TowerDungeonManager.instance.towerDungeonTicketCount);
        // A tower ticket costs 200 rubies: 750 to 550.
        Assert.Equal(550, gm.ruby);

        // The mine's refills are used up; a full rift ticket box takes no more.
        Commands.Press("JewelDungeon.Enter", null);
        // With the mine's refills used up, no buy window opens and the entry is refused.
        Assert.False(gm.mm.win_buymsg.activeSelf);
        Assert.Equal(gm.lm.not_enough_ticket, gm.mm.txt_instance_message.text);
        Commands.Press("ShopManager.Ask_Buy_Rift_Ticket", null);
        Commands.Tap("btn_buymsg_buy");
        // The box is full at 5, so the confirmed purchase is refused and no rubies are taken.
        Assert.Equal(gm.lm.ticket_full, gm.mm.txt_instance_message.text);
        Assert.Equal(5, gm.rift_mgr.rift_ticket);
        Assert.Equal(550, gm.ruby);
        Assert.Equal(SpawnManager.game_type.field, gm.sm.gt);
    }

    [Fact]
    public void Ranking_ShowsTheServersTopListAndThePlayersOwnRank()
    {
        GameManager gm = TestWorld.StartField(() => PlayerPrefs.SetInt("highest_lv", 130));
        // No GameManager field holds the ranking, so it is found in the scene.
        RankingManager rank = UnityEngine.Object.FindObjectOfType<RankingManager>();

        Commands.Press("RankingManager.Open_Stage_Ranker", null);
        EngineHost.Run(1);
        Assert.True(rank.win_stage_ranker.activeSelf);
        // The local player is the only ranked entry, so both the top list and the own rank show
        // rank 1 at stage 130.
        Assert.Equal("1", rank.my_stage_rank.txt_rank_num.text);
        Assert.Equal("130 스테이지", rank.my_stage_rank.txt_info.text);
        Assert.Equal(Social.localUser.userName, rank.stage_rank[0].txt_name.text);
        Assert.Equal("130 스테이지", rank.stage_rank[0].txt_info.text);
        Assert.Equal(Social.localUser.userName, rank.AvatarRootRects[0].GetComponentInChildren<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void Town_HasItsTrainingMonsterAndLeadsBackToTheField()
    {
        GameManager gm = TestWorld.StartField();
        int stage = gm.sm.monster_lv;

        Commands.Press("TownManager.GoToTown", null);
        EngineHost.Run(2);
        Assert.Equal(SpawnManager.game_type.town, gm.sm.gt);
        // The town's monster is expected at the hit points held in NUM_K[25].
        BigInteger hp = gm.nc.NUM_K[25].number;
        Assert.Equal(hp.ToString(), gm.player.mob.hp.ToString());
        Commands.Tap("Attack");
        // A single tap must lower them, which shows the town monster takes damage.
        Assert.True(gm.player.mob.hp < hp);

        Commands.Press("GameManager.GoToMain", null);
        EngineHost.Run(2);
        Assert.Equal(SpawnManager.game_type.field, gm.sm.gt);
        // Returning from the town restores the field stage the player left.
        Assert.Equal(stage, gm.sm.monster_lv);
    }

    // Taps as fast as the touch cap lets a finger until done.
    static void TapUntil(Func<bool> done, int taps)
    {
        // The loop stops as soon as the condition holds, or after the given number of taps. Each
        // tap is followed by 0.05 s of game time.
        for (int i = 0; i < taps && !done(); i++)
        {
            Commands.Tap("Attack");
            EngineHost.Run(0.05f);
        }
        // The final assert turns a budget run out before the condition holds into a test failure.
        Assert.True(done());
    }

    // An entry with no ticket offers a ruby refill, which the player takes.
    static void BuyTicketOnEntry(string enter)
    {
        Commands.Press(enter, null);
        // The shared instance is read rather than a passed gm, since the caller's reference stays
        // valid for the whole test.
        Assert.True(GameManager.instance.mm.win_buymsg.activeSelf);
        Commands.Tap("btn_buymsg_buy");
        // Confirming closes the buy window, and the purchase itself is checked by the caller.
        Assert.False(GameManager.instance.mm.win_buymsg.activeSelf);
    }
}
