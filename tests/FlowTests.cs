using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static FlowScene;

// Job 5: scene flow (Game_Scenes, Game_Scenes_Button, SatgeZone_AllOFF, UI_Room_Navigation).
public class FlowTests
{
    [Fact]
    public void ReadySpace_ToStageThroughTheFade_ResetStage_BackToTitle()
    {
        ReadySpace(gm => gm.Skip_Training = gm.World_Country[1] = true);
        Assert.Equal(Scenes.ReadySpace, Active);
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);

        PointerHost.Click(UI.UiObject[4]);
        Assert.Equal(UIManager.G_Status.StageSelect, UI.Game_Status);
        Engine.Frame(Dt);
        PointerHost.Click(UI.WorldCountry[1]);
        Engine.Frame(Dt);
        Assert.True(UI.Red_Scene[0].activeInHierarchy);
        PointerHost.Click(StageButton(1, 1));
        var black = UI.UiObject[16].GetComponent<Image>();
        Assert.True(RunUntil(() => UI.ClosLoading));
        Assert.Equal(1f, black.color.a);
        Assert.Equal(Scenes.ReadySpace, Active);        // the scene changes only behind the black screen
        Assert.True(RunUntil(() => Active == "10_Red_01"));
        Assert.True(RunUntil(() => !UI.UiObject[16].activeSelf));   // faded back in, overlay off
        Assert.Equal(UIManager.G_Status.Playing, UI.Game_Status);
        Assert.Equal(UIManager.StageWorld.Red, UI.WhatWorld);
        Assert.Equal(1, Saved().Red_now);
        Assert.Equal("BGM_Red_0", UI.stage_music.GetComponent<AudioSource>().clip.name);

        var stage = GameObject.Find("spawner_E");
        Input.TapKey(KeyCode.Escape);                        // paused, the stage is reset from the pause panel
        Engine.Frame(Dt);
        PointerHost.Click(UI.GetComponent<UI_focus>().Pause_ComeBack.gameObject);
        RunUntil(() => false, 1f);
        Assert.Equal(stage, GameObject.Find("spawner_E"));   // held until the flash has covered the screen
        LangUI.Flash_FX.Play("Void");
        Engine.Frame(Dt);
        Engine.Frame(Dt);
        Assert.NotEqual(stage, GameObject.Find("spawner_E"));
        Assert.Equal("10_Red_01", Active);
        Assert.Equal(UIManager.G_Status.Playing, UI.Game_Status);
        Assert.False(UI.GamePaused || UI.UiObject[14].activeSelf);
        Assert.True(RunUntil(() => !LangUI.Flash_FX.gameObject.activeSelf, 1f));

        Flow.GoToGameTitleScene();
        Settle();
        Assert.Equal(Scenes.Title, Active);
        Assert.Equal(UIManager.G_Status.GameTitle, UI.Game_Status);
        Assert.True(UI.transform.GetChild(0).gameObject.activeSelf);
        Assert.All(UI.UiObject.Take(15).Where((o, i) => i != 1), o => Assert.False(o.activeSelf));
        Assert.Empty(Engine.Exceptions);
    }

    // A lost stage's button leads back to the ready space through the fade, the lose panel closed.
    [Fact]
    public void LostStage_ComeBackLeadsToTheReadySpace()
    {
        ReadySpace(gm => gm.World_Country[1] = true);
        EnterStage(1, 1);
        UI.GamePaused = true;                               // as the player's death leaves the stage
        UI.Game_Status = UIManager.G_Status.Lose;
        UI.UiObject[13].SetActive(true);
        UI.GetComponent<UI_focus>().Lose_ComeBack.gameObject.SetActive(true);   // as the defeat's lines leave it
        PointerHost.Click(UI.GetComponent<UI_focus>().Lose_ComeBack.gameObject);
        Assert.True(RunUntil(() => Active == Scenes.ReadySpace));
        Settle();
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        Assert.False(UI.GamePaused || UI.UiObject[13].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // Job 30. Started at the ending scene, UIManager's Start leaves only the bars and the developer panel; the
    // panel's buttons jump to a cutscene, and to a tutorial with its skip flag cleared. M opens it only behind the
    // Steam sign-in, so here it stays put.
    [Fact]
    public void DeveloperPanel_InTheEnding_JumpsToCutscenesAndTutorials_M_StaysLocked()
    {
        Boot(Scenes.Ending);
        Assert.True(UI.GM_MOD.activeSelf);
        Assert.Equal(new[] { 0, 1, 6 }, Enumerable.Range(0, UI.UiObject.Length).Where(i => UI.UiObject[i].activeSelf));
        Assert.False(UI.transform.GetChild(0).gameObject.activeSelf);

        Input.TapKey(KeyCode.M);
        Engine.Frame(Dt);
        Assert.False(GM.GM_MOD_See);
        Assert.Equal(0f, UI.GM_MOD.transform.localPosition.y);   // where the ending's view holds it

        GM.Skip_LvUp = true;
        PointerHost.Click(Scenes.Named("CutScenes_in_UI_10"));
        Assert.False(GM.Skip_LvUp);
        Assert.True(UI.UiObject[15].activeSelf);
        Assert.True(RunUntil(() => LangUI.Text_Message.text == "US 111"));

        float exp = GM.Player_P.player_EXP;
        int souls = GM.Player_P.SoulCount;
        PointerHost.Click(Scenes.Named("GM_Add_EXP"));
        PointerHost.Click(Scenes.Named("GM_Add_Soul"));
        Assert.Equal((exp + 10000, souls + 100), (GM.Player_P.player_EXP, GM.Player_P.SoulCount));

        PointerHost.Click(Scenes.Named("CutScenes_1"));
        Engine.Frame(Dt);
        Assert.Equal("CutScenes_Red", Active);
        Assert.Equal(UIManager.G_Status.Cutscenes, UI.Game_Status);
        Assert.True(RunUntil(() => Object.FindObjectOfType<Language>().Text_Message.text == "US 1001"));
        Assert.Empty(Engine.Exceptions);
    }

    // On the title the developer panel is active but off-screen, so a click on its buttons reaches nothing.
    [Fact]
    public void DeveloperPanel_OnTheTitle_OffScreen_TakesNoClick()
    {
        Boot();
        Assert.True(UI.GM_MOD.activeInHierarchy);
        GM.Skip_LvUp = true;
        float exp = GM.Player_P.player_EXP;
        PointerHost.Click(Scenes.Named("CutScenes_in_UI_10"));
        PointerHost.Click(Scenes.Named("GM_Add_EXP"));
        Engine.Frame(Dt);
        Assert.True(GM.Skip_LvUp);
        Assert.False(UI.UiObject[15].activeSelf);
        Assert.Equal(exp, GM.Player_P.player_EXP);
        Assert.Empty(Engine.Exceptions);
    }

    // The world buttons open one world's stages at a time and a second press closes them; B on a pad closes them
    // and returns to the world's button; a button with SatgeZone_AllOFF closes them all when selected.
    [Fact]
    public void WorldButtons_OpenOneWorldsStagesAtATime()
    {
        ReadySpace(gm => gm.World_Country[1] = gm.World_Country[2] = true);
        PointerHost.Click(UI.UiObject[4]);
        Engine.Frame(Dt);
        GameObject red = UI.WorldCountry[1], orange = UI.WorldCountry[2];
        var zones = red.GetComponent<Game_Scenes_Button>().SatgeZone;
        int[] Open() => Enumerable.Range(0, 8).Where(w => zones[w].activeSelf).ToArray();
        bool Marked(GameObject world) => world.transform.GetChild(0).gameObject.activeSelf;

        PointerHost.Click(red);
        Assert.Equal(new[] { 1 }, Open());
        Assert.True(Marked(red));
        PointerHost.Click(orange);
        Assert.Equal(new[] { 2 }, Open());
        Assert.True(Marked(orange) && !Marked(red));
        PointerHost.Click(orange);
        Assert.Empty(Open());
        Assert.False(Marked(orange));

        UI.Player_Use_Controller = true;
        PointerHost.Click(red);
        Assert.Equal(StageButton(1, 1), EventSystem.current.currentSelectedGameObject);
        Input.TapButton("B");
        Engine.Frame(Dt);
        Assert.Empty(Open());
        Assert.Equal(red, EventSystem.current.currentSelectedGameObject);

        PointerHost.Click(red);
        Engine.Build(() => UI.WorldCountry[0].AddComponent<SatgeZone_AllOFF>());
        EventSystem.current.SetSelectedGameObject(UI.WorldCountry[0]);
        Assert.Empty(Open());
        Assert.Empty(Engine.Exceptions);
    }

    // On the title itself, "back to the title" closes the options at once, without a fade.
    [Fact]
    public void BackToTitle_OnTheTitle_ClosesTheOptionsWithoutAFade()
    {
        Boot();
        PointerHost.Click(GameObject.Find("Option"));
        Assert.Equal(UIManager.G_Status.Option, UI.Game_Status);
        Assert.True(UI.UiObject[10].activeSelf);
        Engine.Frame(Dt);
        PointerHost.Click(GameObject.Find("To_Title"));
        Assert.Equal(UIManager.G_Status.GameTitle, UI.Game_Status);
        Assert.False(UI.UiObject[10].activeSelf);
        Assert.True(UI.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(UI.ShowLoading || UI.UiObject[16].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // A save's progress shows on the stage buttons from the start: each world's stages open up to the furthest
    // reached, the cleared ones greyed.
    [Fact]
    public void SavedProgress_OpensAndGreysTheStageButtons()
    {
        Boot();
        GM.Red_max = 2;
        GM.Red_Clear[0] = GM.Red_Clear[1] = true;
        GM.Orange_max = 1;
        GM.PlayerDataSave();
        Scenes.ResetGame(Application.persistentDataPath);
        Engine.LoadScene(Scenes.Title);
        Engine.Frame(Dt);
        Assert.Equal(new[] { true, true, true, false }, UI.Red_Scene.Take(4).Select(s => s.activeSelf));
        Assert.Equal(new[] { true, true, false }, UI.Orange_Scene.Take(3).Select(s => s.activeSelf));
        Color32 grey = new Color32(125, 125, 125, 255), plain = Color.white;
        Assert.Equal(new[] { grey, grey, plain }, UI.Red_Scene.Take(3).Select(s => (Color32)s.GetComponentInChildren<Image>(true).color));
        Assert.Empty(Engine.Exceptions);
    }

    // From Orange on, a world's stage 7 brings its boss: the boss goal is one, and its fall wins the stage and plays
    // the world's cutscene.
    [Fact]
    public void Stage7_FromOrangeOn_ItsBossFallsAndTheWorldCutscenePlays()
    {
        ReadySpace(gm => { gm.World_Country[2] = true; gm.Orange_max = 6; gm.Skip_Orange[0] = true; });
        EnterStage(2, 7);
        Assert.Equal((4, 1), (GM.Stage_Target, GM.Stage_Target_Boss));
        Assert.True(RunUntil(() =>
        {
            foreach (var e in Object.FindObjectsOfType<Enemy>()) e.HP_f = 0f;
            return UI.Game_Status == UIManager.G_Status.Win;
        }, 20f));
        Assert.Equal(1, GM.Stage_Kill_boss);
        Assert.True(GM.Orange_Clear[6]);
        Assert.True(RunUntil(() => Active == "CutScenes_Orange", 15f));
        Assert.Empty(Engine.Exceptions);
    }

    // Winning the last violet stage records "only the boss" (no minions) only if every stage of every world was won
    // without minions; one stage number without them in every world is not enough.
    [Theory]
    [InlineData(0, true)]
    [InlineData(2, false)]
    public void Stage7_Violet_OnlyBossRecord_NeedsEveryStageWithoutMinions(int minionsInStages1To6, bool onlyBoss)
    {
        ReadySpace(gm =>
        {
            (gm.World_Country[7], gm.Violet_max, gm.Skip_Violet[0]) = (true, 6, true);
            foreach (var world in new[] { gm.M_Stage_1, gm.M_Stage_2, gm.M_Stage_3, gm.M_Stage_4, gm.M_Stage_5, gm.M_Stage_6, gm.M_Stage_7 })
                for (int i = 0; i < 6; i++) world[i] = minionsInStages1To6;
        });
        EnterStage(7, 7);
        Assert.True(RunUntil(() =>
        {
            foreach (var e in Object.FindObjectsOfType<Enemy>()) e.HP_f = 0f;
            return UI.Game_Status == UIManager.G_Status.Win;
        }, 20f));
        Assert.Equal(onlyBoss, GM.only_Maou_Clear);
        Assert.Empty(Engine.Exceptions);
    }

    // A won stage's panel leads back to the stage list: the next stage opens, the won one greys, and the pad's
    // focus is on the stage just played.
    [Fact]
    public void WonStage_BackToTheStageList_NextStageOpen()
    {
        ReadySpace(gm => gm.World_Country[1] = true);
        EnterStage(1, 1);
        Assert.True(RunUntil(() =>                                                      // the wave's three enemies fall
        {
            foreach (var e in Object.FindObjectsOfType<Enemy>()) e.HP_f = 0f;
            return UI.Game_Status == UIManager.G_Status.Win;
        }, 15f));
        Assert.True(UI.UiObject[12].activeSelf);
        var comeBack = UI.GetComponent<UI_focus>().Win_ComeBack.gameObject;
        Assert.False(comeBack.activeInHierarchy);                                       // not for the first five seconds
        Assert.True(RunUntil(() => comeBack.activeInHierarchy, 6f));
        Assert.True(Saved().Red_Clear[0]);

        PointerHost.Click(comeBack);
        Assert.Equal(UIManager.G_Status.StageSelect, UI.Game_Status);
        Assert.True(UI.UiObject[9].activeSelf && !UI.UiObject[12].activeSelf);
        Assert.True(UI.Red_Scene[1].activeInHierarchy);
        Assert.Equal((Color32)new Color32(125, 125, 125, 255), (Color32)UI.Red_Scene[0].GetComponent<Image>().color);
        Assert.Equal(StageButton(1, 1), EventSystem.current.currentSelectedGameObject);
        Assert.Empty(Engine.Exceptions);
    }
}
