using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Job 24: the level-up page of the ready space (LvUp_Player, LvUp_Minions).
public class LevelUpTests
{
    // The ready space from a save (player level cap 50, card 3 in T_01 at the given level), on the level-up tab.
    static GameManager LevelUpPage(System.Action<GameManager> save, int cardLv = 0)
    {
        var gm = CardScene.ReadySpace(g =>
        {
            g.TopCard[0] = true;
            g.Player_P.player_LVMax = 50;
            g.Player_P.player_HpMax = 100;
            Scenes.PutCard(g, "T_01", 3, cardLv);
            save(g);
        });
        PointerHost.Click(UIManager.UI_instance.UiObject[3]);
        Engine.Frame();
        return gm;
    }

    static void Click(string name) { PointerHost.Click(Scenes.Named(name)); }

    [Fact]
    public void LevelUp_ExpToLevelAndSoulsThenSoulsToStrongholdAndCardLevel_AllSaved()
    {
        var gm = LevelUpPage(g => { g.Player_P.player_LV = 9; g.Player_P.player_EXP = 22000; });
        Click("Lv");
        Assert.Equal((10, 21000, 110f, 1.1f), (gm.Player_P.player_LV, gm.Player_P.player_EXP, gm.Player_P.player_HpMax, gm.HpSecPlus));
        Engine.Run(1.2f);
        Assert.True(Scenes.Named("StrongholdUp").activeSelf);
        Click("ExpToSoul_10");
        Click("ExpToSoul_10");
        Assert.Equal((1000, 20), (gm.Player_P.player_EXP, gm.Player_P.SoulCount));
        Click("Lv_Stronghold");
        Assert.Equal((1, 25, 10), (gm.Stronghold_LV, gm.minions_total, gm.Player_P.SoulCount));
        Assert.True(CardScene.Up("T_01").activeSelf);
        PointerHost.Click(CardScene.Up("T_01"));
        var card = CardScene.Card("T_01");
        Assert.Equal((1, 100f * 1.2f, 10f * 1.2f, 0), (card.card_LV, card.card_HPmax, card.card_ATK, gm.Player_P.SoulCount));
        Assert.Equal((1, 100f * 1.2f), (gm.T_01_LV, gm.T_01_HPmax));
        Engine.Run(3f);
        Assert.Empty(Engine.Exceptions);

        var saved = CardScene.Restart();
        Assert.Equal((10, 1000, 0), (saved.Player_P.player_LV, saved.Player_P.player_EXP, saved.Player_P.SoulCount));
        Assert.Equal((1, 25, 1, 100f * 1.2f), (saved.Stronghold_LV, saved.minions_total, saved.T_01_LV, saved.T_01_HPmax));
    }

    // The lower cards stay shown on the level-up tab, so a lower card's UP takes its souls as a top card's does.
    [Fact]
    public void LevelUp_ALowerCardRisesOnTheLevelUpTab()
    {
        var gm = LevelUpPage(g => { g.DownCard[0] = true; g.Stronghold_LV = 1; g.Player_P.SoulCount = 10; Scenes.PutCard(g, "A", 3); });
        Assert.True(CardScene.Up("A").activeInHierarchy);
        PointerHost.Click(CardScene.Up("A"));
        Assert.Equal((1, 0), (gm.Buff_A_LV, gm.Player_P.SoulCount));
        Assert.Empty(Engine.Exceptions);
    }

    // One EXP short of the level, of a soul, of the stronghold's or the card's soul cost: nothing is spent and the
    // refusal sound plays.
    [Theory]
    [InlineData("Lv")]
    [InlineData("Lv_Soul")]
    [InlineData("Lv_Stronghold")]
    [InlineData("UP")]
    public void LevelUp_ShortOfTheCost_IsRefused(string button)
    {
        var gm = LevelUpPage(g => { g.Player_P.player_LV = 10; g.Player_P.player_EXP = 999; g.Player_P.SoulCount = 9; });
        var lvUp = UIManager.UI_instance.UiObject[8].GetComponent<LvUp_Player>();
        var card = CardScene.Card("T_01");

        PointerHost.Click(button == "UP" ? CardScene.Up("T_01") : Scenes.Named(button));

        Assert.Equal((10, 999, 9, 0, 0), (gm.Player_P.player_LV, gm.Player_P.player_EXP, gm.Player_P.SoulCount, gm.Stronghold_LV, card.card_LV));
        var minion = CardScene.Up("T_01").GetComponentInParent<LvUp_Minions>();
        Assert.Same(button == "UP" ? minion.SE_Clips[1] : lvUp.SE_Clips[1],
            button == "UP" ? minion.GetComponent<AudioSource>().clip : AudioManager.Singleton._AudioSourceList[0]._AudioSource.clip);
    }

    // 1000 EXP a soul; the souls stay at 999 or less.
    [Theory]
    [InlineData("Lv_Soul", 998, 999)]
    [InlineData("Lv_Soul", 999, 999)]
    [InlineData("ExpToSoul_10", 989, 989)]
    [InlineData("ExpToSoul_100", 898, 998)]
    [InlineData("ExpToSoul_100", 899, 899)]
    public void LevelUp_ExpToSouls_KeepsTheSoulsAtMost999(string button, int souls, int after)
    {
        var gm = LevelUpPage(g => { g.Player_P.player_LV = 5; g.Player_P.player_EXP = 200000; g.Player_P.SoulCount = souls; });
        Click(button);
        Assert.Equal((after, 200000 - (after - souls) * 1000), (gm.Player_P.SoulCount, gm.Player_P.player_EXP));
    }

    // Every fifth level adds 1.1 to both regens, the others 0.1.
    [Theory]
    [InlineData(3, 0.1f)]
    [InlineData(4, 1.1f)]
    public void LevelUp_EveryFifthLevel_AddsMoreRegen(int level, float regen)
    {
        var gm = LevelUpPage(g => { g.Player_P.player_LV = level; g.Player_P.player_EXP = 5000; });
        Click("Lv");
        Assert.Equal((level + 1, regen, regen), (gm.Player_P.player_LV, gm.HpSecPlus, gm.MpSecPlus));
    }

    // Stronghold levels 1-8 raise the minion cap by 5 from 25; level 9 shows the secret room and goes further only
    // once the secret room was seen.
    [Theory]
    [InlineData(0, false, 1, 25, false)]
    [InlineData(7, false, 8, 60, false)]
    [InlineData(8, false, 9, 60, true)]
    [InlineData(9, false, 9, 60, true)]
    [InlineData(9, true, 10, 60, false)]
    public void LevelUp_SoulsToStronghold(int level, bool secretSeen, int after, int total, bool secret)
    {
        var gm = LevelUpPage(g =>
        {
            g.Player_P.player_LV = 10;
            g.Player_P.SoulCount = 500;
            g.Stronghold_LV = level;
            g.minions_total = 60;
            g.Skip_Secret_Room = secretSeen;
        });
        Click("Lv_Stronghold");
        Assert.Equal((after, total, secret), (gm.Stronghold_LV, gm.minions_total, Scenes.Named("Secret_Room").activeSelf));
    }

    // A stronghold level's effect ends; then the minion cap text and the message show, and the level is saved; a click
    // on the message closes it and its mask.
    [Fact]
    public void LevelUp_Stronghold_AfterTheEffect_CapTextMessageAndSave()
    {
        var gm = LevelUpPage(g => { g.Player_P.player_LV = 10; g.Player_P.SoulCount = 10; });
        var lang = UIManager.UI_instance.GetComponent<Language_UI>();
        Click("Lv_Stronghold");
        Engine.Run(11f);
        Assert.Equal("0/25", UIManager.UI_instance.UiObject[8].GetComponent<LvUp_Player>().Minions_info.text);
        Assert.Equal(lang.Message_Obj, EventSystem.current.currentSelectedGameObject);
        PointerHost.Click(lang.Message_Obj);
        Assert.Equal((3000f, 3000f), (lang.Message_Obj.transform.localPosition.y, lang.Mask_Obj.transform.localPosition.y));
        Assert.Equal(1, CardScene.Restart().Stronghold_LV);
        Assert.Empty(Engine.Exceptions);
    }

    // Each card level costs its LvUpNeedSoul entry and multiplies the stats: x1.2 to level 3, x1.4 to 4, x1.6 to 5.
    [Theory]
    [InlineData(0, 10, 1.2f)]
    [InlineData(2, 30, 1.2f)]
    [InlineData(3, 40, 1.4f)]
    [InlineData(4, 50, 1.6f)]
    public void LevelUp_MinionCard_CostsAndMultipliers(int level, int cost, float multiplier)
    {
        var gm = LevelUpPage(g => { g.Player_P.player_LV = 50; g.Player_P.SoulCount = 100; }, level);
        var card = CardScene.Card("T_01");
        PointerHost.Click(CardScene.Up("T_01"));
        Assert.Equal((level + 1, 100 - cost), (card.card_LV, gm.Player_P.SoulCount));
        Assert.Equal(100f * multiplier, card.card_HPmax, 3);
        Assert.Equal(10f * multiplier, gm.T_01_ATK, 3);
    }

    // On a pad, A on a selected card levels it as UP does, and only while UP is shown: a level-3 card waits for
    // player level 40.
    [Theory]
    [InlineData(39, 3, 100)]
    [InlineData(40, 4, 60)]
    public void LevelUp_MinionCard_PadA_KeepsThePlayerLevelGate(int playerLevel, int cardLevel, int souls)
    {
        var gm = LevelUpPage(g => { g.Player_P.player_LV = playerLevel; g.Player_P.SoulCount = 100; }, 3);
        UIManager.UI_instance.Player_Use_Controller = true;
        EventSystem.current.SetSelectedGameObject(CardScene.Holder("T_01"));
        Engine.Frame();
        MiscScene.PadPress();
        Assert.Equal((cardLevel, souls), (CardScene.Card("T_01").card_LV, gm.Player_P.SoulCount));
    }

    // The UP button shows for card levels 0-2; level 3 needs player level 40, level 4 needs 50.
    [Theory]
    [InlineData(2, 1, true)]
    [InlineData(3, 39, false)]
    [InlineData(3, 40, true)]
    [InlineData(4, 49, false)]
    [InlineData(4, 50, true)]
    public void LevelUp_MinionCard_UpShowsByPlayerLevel(int cardLevel, int playerLevel, bool shown)
    {
        LevelUpPage(g => g.Player_P.player_LV = playerLevel, cardLevel);
        Assert.Equal(shown, CardScene.Up("T_01").activeSelf);
    }
}
