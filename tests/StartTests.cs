using Keiwando.BigInteger;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start's job: from the title into the field, where taps kill monsters and move the stage on,
// and a restart brings back what was saved.
public class StartTests
{
    [Fact]
    public void Field_TapsKillMonstersBossMovesTheStageAndARestartKeepsIt()
    {
        TestWorld.Reset();
        Scenes.Register();
        SceneManager.LoadScene("title");
        EngineHost.Step();
        Commands.Press("TitleManager.GoToMain", null);
        EngineHost.Run(3);
        for (int page = 0; page < 8; page++)
        {
            Commands.Press("OpeningManager_v2.NextPage", null);
        }
        EngineHost.Run(5);

        GameManager gm = GameManager.instance;
        Assert.Equal("main", SceneManager.GetActiveScene().name);
        Assert.Equal(0, gm.sm.monster_lv);
        BigInteger hp = gm.player.mob.hp;
        Commands.Tap("Attack");
        Assert.True(gm.player.mob.hp < hp);

        // Each kill pays the monster's drop and brings the next; the tenth is a boss, whose kill
        // moves the stage on.
        Monster first = gm.player.mob;
        BigInteger drop = first.drop_soul;
        while (gm.player.mob == first)
        {
            Commands.Tap("Attack");
            EngineHost.Run(0.1f);
        }
        Assert.Equal(drop.ToString(), gm.soul.ToString());
        Assert.True(gm.sm.kill_count >= 2);
        while (!gm.player.mob.is_boss)
        {
            Commands.Tap("Attack");
            EngineHost.Run(0.1f);
        }
        Assert.Equal(10, gm.sm.kill_count);
        Assert.True(gm.player.mob.hp_origin > first.hp_origin);
        while (gm.sm.monster_lv == 0)
        {
            Commands.Tap("Attack");
            EngineHost.Run(0.1f);
        }
        Assert.Equal(1, gm.sm.monster_lv);
        Assert.Equal("Stage 1 " + gm.sm.str_world_name, gm.sm.txt_stage.text);
        Commands.Tap("Attack");
        EngineHost.Run(1f);
        string soul = gm.soul.ToString();
        int kills = gm.sm.kill_count;

        // A restart: the same save folder, the title straight into the field.
        gm = TestWorld.RestartField();
        Assert.Equal(1, gm.sm.monster_lv);
        Assert.Equal(kills, gm.sm.kill_count);
        Assert.Equal(soul, gm.soul.ToString());
    }
}
