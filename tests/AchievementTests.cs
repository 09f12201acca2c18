using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MiscScene;

// Job 26: achievements (SteamAchievement through the Steamworks stand-in; UIManager opens the panel).
public class AchievementTests
{
    static void ToggleWithCtrlA()
    {
        // Control goes down before the frame that sees the A tap and comes up only after it, so
        // that one frame reads both keys together.
        Input.SetKey(KeyCode.LeftControl, true);
        Input.TapKey(KeyCode.A);
        Engine.Frame();
        Input.SetKey(KeyCode.LeftControl, false);
    }

    /// <summary>
    /// Scanning 0–49 in order gives the indices in ascending order, so they can be compared
    /// directly with an ordered array such as { 1, 15, 22, 45 }.
    /// </summary>
    static int[] Earned(GameManager gm) => Enumerable.Range(0, 50).Where(i => gm.Player_ACHIEVEMENT_switch[i]).ToArray();

    // The job: progress earns its achievements at the next two-second check, they are stored through Steam, and
    // Ctrl+A / Back opens and closes the panel that lists them.
    [Fact]
    public void Progress_EarnsAchievements_StoredAndListedInThePanel()
    {
        var gm = Title();
        gm.Skip_Story = true;
        gm.Red_Clear[6] = true;
        gm.HIDDEN_Crystal_01_Red = true;
        gm.GoodVibes_3 = 14;
        // At 1.8 s no check has run yet, so nothing is earned. The extra 0.3 s at the next step
        // brings the total to 2.1 s and crosses it.
        Engine.Run(1.8f);
        Assert.Empty(Earned(gm));

        Engine.Run(0.3f);
        // The Steam ids follow the naming that AllOthersHeld uses: below 15 "NEW_ACHIEVEMENT_1_",
        // below 22 "Castle_", below 29 "HIDDEN_Crystal_", and above that "HIDDEN_ACHIEVEMENT_". So
        // index 15 is Castle_15 and index 45 is HIDDEN_ACHIEVEMENT_45.
        Assert.Equal(new[] { 1, 15, 22, 45 }, Earned(gm));
        foreach (string id in new[] { "NEW_ACHIEVEMENT_1_1", "Castle_15", "HIDDEN_Crystal_22", "HIDDEN_ACHIEVEMENT_45" })
            Assert.True(SteamUserStats.GetAchievement(id, out bool got) && got, id);

        var panel = UI.UiObject[1].transform;
        ToggleWithCtrlA();
        Assert.True(gm.ACHIEVEMENT_See);
        // An open panel sits at the local origin; closing it moves it to y = -4000.
        Assert.Equal(Vector3.zero, panel.localPosition);
        // In an earned entry, child 0's image is on, child 1's is off, and child 2's text gives
        // the id twice, the second time inside size-15 markup.
        var earned = Achievements.A_obj[15].transform;
        Assert.True(earned.GetChild(0).GetComponent<Image>().enabled);
        Assert.False(earned.GetChild(1).GetComponent<Image>().enabled);
        Assert.Equal("Castle_15\n<size=15>Castle_15</size>", earned.GetChild(2).GetComponent<Text>().text);
        // Index 16 was not earned, so its first image stays off and its text is "???".
        var locked = Achievements.A_obj[16].transform;
        Assert.False(locked.GetChild(0).GetComponent<Image>().enabled);
        Assert.Equal("???", locked.GetChild(2).GetComponent<Text>().text);

        Input.TapButton("Back");
        Engine.Frame();
        Assert.False(gm.ACHIEVEMENT_See);
        Assert.Equal(-4000f, panel.localPosition.y);
        Assert.Empty(Engine.Exceptions);
    }

    // Each kind of counter earns its own achievement and no other.
    [Theory]
    [InlineData("play time", 2)]
    [InlineData("level", 4)]
    [InlineData("stronghold", 5)]
    [InlineData("stage time", 7)]
    [InlineData("meteor x100", 12, 39)]
    [InlineData("ending", 14)]
    [InlineData("violet castle", 21)]
    [InlineData("violet crystal", 28)]
    [InlineData("cat paw", 29)]
    [InlineData("skull reborn", 34)]
    [InlineData("60 minions", 35)]
    [InlineData("only minions", 41)]
    [InlineData("good vibes 7", 49)]
    [InlineData("good vibes 7 short", new int[0])]
    public void Counter_EarnsItsAchievement(string counter, params int[] expected)
    {
        // Each case sets only one counter. "meteor x100" is the one case expected to earn two
        // indices, 12 and 39. The "short" case stops at 13, one below the 14 that earns 49, and
        // expects nothing.
        var gm = Title();
        switch (counter)
        {
            case "play time": UI.Real_Time = 7200.5f; break;
            case "level": gm.Player_P.player_LV = 30; break;
            case "stronghold": gm.Stronghold_LV = 9; break;
            case "stage time": UI.Stage_time_f = 180.5f; break;
            case "meteor x100": gm.Aoe_Skill_4 = 100; break;
            case "ending": gm.Get_Ending = true; break;
            case "violet castle": gm.Violet_Clear[6] = true; break;
            case "violet crystal": gm.HIDDEN_Crystal_07_Violet = true; break;
            case "cat paw": gm.HIDDEN_CatPaw = 1; break;
            case "skull reborn": gm.HIDDEN_SkullReborn = 666; break;
            case "60 minions": gm.minions_in_stage = 60; break;
            case "only minions": gm.only_Minions_Clear = true; break;
            case "good vibes 7": gm.GoodVibes_7 = 14; break;
            case "good vibes 7 short": gm.GoodVibes_7 = 13; break;
        }
        Engine.Run(2.1f);
        Assert.Equal(expected, Earned(gm));
        Assert.Empty(Engine.Exceptions);
    }

    // Kills and souls go to Steam as stats (Steam's own thresholds unlock those two), from 1000 kills and 666 souls.
    [Fact]
    public void KillsAndSouls_AreStoredAsStatsFromTheirThresholds()
    {
        var gm = Title();
        // 999 kills is one short of the threshold, so GetStat finds no kill stat. The 666 souls
        // sit exactly on theirs and are stored.
        gm.Total_KillsEnemy_i = 999;
        gm.Player_P.SoulCount = 666;
        Engine.Run(2.1f);
        Assert.False(SteamUserStats.GetStat("stat_Kills", out int _));
        Assert.True(SteamUserStats.GetStat("stat_Soul", out int souls));
        Assert.Equal(666, souls);

        gm.Total_KillsEnemy_i = 1000;
        Engine.Run(2.1f);
        Assert.True(SteamUserStats.GetStat("stat_Kills", out int kills));
        Assert.Equal(1000, kills);
        // Storing these two stats sets no flag in the game's own achievement array.
        Assert.Empty(Earned(gm));
        Assert.Empty(Engine.Exceptions);
    }

    // Holding every other achievement (as listed when the panel opens) earns the first one.
    [Fact]
    public void AllOthersHeld_EarnsTheFirst()
    {
        var gm = Title();
        // Writes indices 1–49 straight into Steam under the id scheme above, without touching the
        // game's flags.
        for (int i = 1; i < 50; i++)
            SteamUserStats.SetAchievement(i < 15 ? "NEW_ACHIEVEMENT_1_" + i : i < 22 ? "Castle_" + i : i < 29 ? "HIDDEN_Crystal_" + i : "HIDDEN_ACHIEVEMENT_" + i);
        // Opening the panel copies Steam's state into the flags, which already gives 49 before any
        // check has run.
        ToggleWithCtrlA();
        Assert.Equal(49, Earned(gm).Length);
        // The check then finds all of 1–49 held and earns index 0, both in Steam and on the panel.
        Engine.Run(2.1f);
        Assert.True(SteamUserStats.GetAchievement("NEW_ACHIEVEMENT_1_0", out bool all) && all);
        Assert.Equal(50, Earned(gm).Length);
        Assert.True(Achievements.A_obj[0].transform.GetChild(0).GetComponent<Image>().enabled);
        Assert.Empty(Engine.Exceptions);
    }
}
