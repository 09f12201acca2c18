/*
 * Tests GameManager's two save files. Both are JSON encrypted by EncryptString under
 * Application.persistentDataPath and are checked again after OptionsScene.Restart. A reflection
 * harness at the end gives every public field of PlayerData and CardManager a distinct value on
 * GameManager or its Player_P, then saves, rebuilds and compares each one, so a field added to
 * either save class is covered without editing the test. Other tests cover decryption with the
 * wrong key, damaged files, and the per-skill MP multipliers that Update computes from use counts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Job 2: progress saved to the encrypted player_data.txt / card_data.txt is back after a restart.
public class SaveTests
{
    static GameManager GM => GameManager.instance;
    static string SaveFile(string name) => Path.Combine(Application.persistentDataPath, name);

    [Fact]
    public void ProgressSavedInOneRunIsLoadedByTheNext()
    {
        OptionsScene.BootTitle();
        // The first boot writes both files itself (the language choice and the card layout), encrypted.
        Assert.DoesNotContain("Skip_Story", File.ReadAllText(SaveFile("player_data.txt")));
        Assert.DoesNotContain("T_01_LV", File.ReadAllText(SaveFile("card_data.txt")));

        GM.Skip_Story = true;
        GM.Red_Clear[3] = true;
        GM.Player_P.SoulCount = 1234;
        GM.T_05_LV = 4;
        GM.Buff_C_NO = 7;
        // The Logo tap raises HIDDEN_CatPaw to 1 and saves the player data, including the fields
        // set just above.
        PointerHost.Click(Scenes.Named("Logo"));   // counts the tap and saves the player data
        Engine.Frame();
        // The card fields need their own save, since the tap writes only the player file.
        GM.CardDataSave();

        OptionsScene.Restart();
        Assert.True(GM.SaveDataArimasu);
        Assert.True(GM.Skip_Story);
        Assert.True(GM.Red_Clear[3]);
        Assert.Equal(1, GM.HIDDEN_CatPaw);
        Assert.Equal(1234, GM.Player_P.SoulCount);
        Assert.Equal(4, GM.T_05_LV);
        Assert.Equal(7, GM.Buff_C_NO);
        Assert.Empty(Engine.Exceptions);
    }

    // prior_data stores each top slot's level-up costs from its own card, so slots 11 and 12 keep theirs.
    [Fact]
    public void PriorData_StoresEachSlotsOwnLevelUpCosts()
    {
        var gm = CardScene.ReadySpace(g =>
        {
            // Slots 11 and 12 are indices 10 and 11.
            g.TopCard[10] = g.TopCard[11] = true;
            (g.T_11_Up, g.T_12_Up) = (new[] { 1, 2, 3, 4, 5 }, new[] { 6, 7, 8, 9, 10 });
        });
        // Both arrays must come through prior_data unchanged.
        UIManager.UI_instance.prior_data();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, gm.T_11_Up);
        Assert.Equal(new[] { 6, 7, 8, 9, 10 }, gm.T_12_Up);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EveryFieldOfBothFilesRoundTrips()
    {
        Engine.Reset();
        GameManager.instance = null;
        // A reset engine, a cleared instance and a new temporary folder keep earlier tests' files
        // from being loaded.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        GameManager gm = null;
        Engine.Build(() => gm = new GameObject("GameManager").AddComponent<GameManager>());
        var player = typeof(PlayerData).GetFields().Select((f, i) => (f.Name, Give(gm, f.Name, i))).ToList();
        // Card fields are numbered from 500, so no card value equals a player value: field 3 gets
        // int 1003 in one file and 1503 in the other.
        var cards = typeof(CardManager).GetFields().Select((f, i) => (f.Name, Give(gm, f.Name, 500 + i))).ToList();
        gm.PlayerDataSave();
        gm.CardDataSave();

        Engine.Reset();
        GameManager.instance = null;
        // Only a GameManager is built, so the card file, which UIManager.Start would load, is
        // loaded by hand.
        Engine.Build(() => gm = new GameObject("GameManager").AddComponent<GameManager>());   // Awake loads the player file
        gm.CardDataLoad();
        // Equals here is the class's own helper, which compares arrays element by element; the
        // field name is the failure message.
        foreach (var (name, value) in player.Concat(cards)) Assert.True(Equals(value, Read(gm, name)), name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EncryptedTextDecryptsOnlyWithItsKey()
    {
        OptionsScene.BootTitle();
        var gm = GM;
        string secret = gm.EncryptString("{\"a\":1}", "SAVE_ENCRYPTION_KEY");
        // Decoding and re-encoding give the same text, so the encrypted output is valid Base64.
        Assert.Equal(Convert.ToBase64String(Convert.FromBase64String(secret)), secret);
        Assert.Equal("{\"a\":1}", gm.DecryptString(secret, "SAVE_ENCRYPTION_KEY"));
        Debug.Messages.Clear();
        // With the wrong key the result is "" and exactly one message is logged.
        Assert.Equal("", gm.DecryptString(secret, "another key"));
        Assert.StartsWith("Error: DecryptString failed. return empty string.", Debug.Messages.Single());
    }

    // A damaged file decrypts to "", JsonUtility gives null and the load stops at its first field: the
    // error is logged, the load throws, and the fields keep what they had.
    [Theory]
    [InlineData("player_data.txt")]   // loaded by GameManager.Awake
    [InlineData("card_data.txt")]     // loaded by UIManager.Start
    public void DamagedFileIsLoggedAndLeavesTheFields(string file)
    {
        string dir = OptionsScene.BootTitle();
        GM.Player_P.SoulCount = 99;
        GM.T_01_LV = 3;
        GM.PlayerDataSave();
        GM.CardDataSave();
        // Both files hold non-default values before one of them is overwritten.
        File.WriteAllText(Path.Combine(dir, file), "not a save file");

        OptionsScene.Restart();
        Assert.Contains(Debug.Messages, m => m.StartsWith("Error: DecryptString failed."));
        Assert.IsType<NullReferenceException>(Engine.Exceptions.First());
        // A damaged player file leaves SoulCount at the fresh default of 0 while the intact card
        // file brings back T_01_LV 3; a damaged card file does the reverse.
        Assert.Equal(file == "player_data.txt" ? 0 : 99, GM.Player_P.SoulCount);
        Assert.Equal(file == "card_data.txt" ? 0 : 3, GM.T_01_LV);
    }

    // GameManager.Update turns each skill's use count into its MP cost multiplier, 0.1 less per 500 uses, down to 0.5.
    [Theory]
    [InlineData(499, 1f)]
    [InlineData(500, 0.9f)]
    [InlineData(1000, 0.8f)]
    [InlineData(1500, 0.7f)]
    [InlineData(2000, 0.6f)]
    [InlineData(2500, 0.5f)]
    public void UseCountSetsTheSkillsMpMultiplier(int clicks, float multiplier)
    {
        OptionsScene.BootTitle();
        GM.MainHand_Click = clicks;
        // One frame lets Update recompute: 1000 uses give 0.8, and 499 still give 1.
        Engine.Frame();
        Assert.Equal(multiplier, GM.MainHandSkill_UseMp);
    }

    [Fact]
    public void EachSkillSlotTakesItsOwnUseCount()
    {
        OptionsScene.BootTitle();
        (GM.MainHand_Click, GM.OffHand_Click, GM.Head_Click, GM.Body_Click, GM.Legs_Click) = (0, 500, 1000, 1500, 2500);
        Engine.Frame();
        Assert.Equal(new[] { 1f, 0.9f, 0.8f, 0.7f, 0.5f },
            new[] { GM.MainHandSkill_UseMp, GM.OffHandSkill_UseMp, GM.HeadSkill_UseMp, GM.BodySkill_UseMp, GM.LegsSkill_UseMp });
    }

    // ---- every saved field, found by name on GameManager or its Player_P ----

    static object Give(GameManager gm, string name, int i)
    {
        var f = typeof(GameManager).GetField(name);
        // Fields are looked for on GameManager first; a name found only on PlayerParameter is set
        // on Player_P.
        object owner = f != null ? gm : gm.Player_P;
        f ??= typeof(GameManager.PlayerParameter).GetField(name);
        // The value depends on the field's type. For i = 3: int 1003, float 3.5, int[] {3, 4, 5},
        // and a bool array of length 2 + 3 % 4 = 5 starting false. A bool is flipped from its
        // current value so it can't match the default.
        object v = f.FieldType == typeof(int) ? 1000 + i
            : f.FieldType == typeof(float) ? i + 0.5f
            : f.FieldType == typeof(bool) ? !(bool)f.GetValue(owner)
            : f.FieldType == typeof(int[]) ? new[] { i, i + 1, i + 2 }
            : (object)Enumerable.Range(0, 2 + i % 4).Select(k => (k + i) % 2 == 0).ToArray();
        f.SetValue(owner, v);
        // Writing the owner back keeps the change when Player_P is a value type and SetValue
        // altered only a boxed copy.
        if (owner is GameManager.PlayerParameter p) gm.Player_P = p;
        return v;
    }

    /// <summary>
    /// Looks a name up in the same order as Give: GameManager first, then Player_P.
    /// </summary>
    static object Read(GameManager gm, string name) =>
        typeof(GameManager).GetField(name)?.GetValue(gm) ?? typeof(GameManager.PlayerParameter).GetField(name).GetValue(gm.Player_P);

    /// <summary>
    /// Arrays count as equal when their elements match in order; other values use their own Equals.
    /// </summary>
    static bool Equals(object a, object b) =>
        a is Array x && b is Array y ? x.Cast<object>().SequenceEqual(y.Cast<object>()) : a.Equals(b);
}
