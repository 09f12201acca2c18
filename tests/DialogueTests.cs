using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static FlowScene;

// Job 7: tutorial and event dialogues (Language_UI); job 25: cage rooms (Princess_Zone, UIManager countdowns).
public class DialogueTests
{
    // The first time in the training stage the trainer explains the controls (the pad's own lines with a pad);
    // afterwards the training is marked done, the red world opens and both are saved.
    [Theory]
    [InlineData(false, new[] { "US 101", "US 102", "US 103", "US 104", "US 105" })]
    [InlineData(true, new[] { "US 101101", "US 102102", "US 103103", "US 104104", "US 105105" })]
    public void Training_FirstVisit_ExplainsControls_SavesItWasDone(bool pad, string[] expected)
    {
        ReadySpace();
        UI.Player_Use_Controller = pad;
        EnterStage(0, 1);
        Assert.Equal("04_Stronghold_01", Active);
        Assert.True(UI.UiObject[15].activeSelf);
        var lines = ReadDialog(() => GM.Skip_Training);
        Assert.Equal(expected, lines);
        Assert.Equal("US 100", LangUI.Text_Name_R.text);
        Assert.True(RunUntil(() => !UI.UiObject[15].activeSelf, 1f));
        Assert.Equal(UIManager.G_Status.Playing, UI.Game_Status);
        if (pad) Assert.Equal(UI.GetComponent<UI_focus>().focus_Dcard[0].gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.True(UI.WorldCountry[1].transform.GetChild(0).gameObject.activeSelf);
        var saved = Saved();
        Assert.True(saved.Skip_Training && saved.World_Country[1]);
        Assert.Empty(Engine.Exceptions);
    }

    // While the trainer speaks the stage waits in Cutscenes, so Escape does not pause it; after the lines play
    // resumes with the enemy readout shown.
    [Fact]
    public void Training_WhileTheTrainerSpeaks_TheStageWaits()
    {
        ReadySpace();
        EnterStage(0, 1);
        Assert.Equal(UIManager.G_Status.Cutscenes, UI.Game_Status);
        Input.TapKey(KeyCode.Escape);
        Engine.Frame(Dt);
        Assert.False(UI.GamePaused || UI.UiObject[14].activeSelf);
        ReadDialog(() => GM.Skip_Training);
        Assert.True(RunUntil(() => !UI.UiObject[15].activeSelf, 1f));
        Assert.Equal(UIManager.G_Status.Playing, UI.Game_Status);
        Assert.Equal(40f, UI.M_E_show.transform.localPosition.y);
        Assert.Empty(Engine.Exceptions);
    }

    // A world's stage 7 opens with its intro the first time: the camera takes the stage view and the HUD hides
    // while it runs; then the intro is saved as seen, the enemies start and the boss music fades in.
    [Theory]
    [InlineData(1, new[] { 1012, 1014 })]
    [InlineData(2, new[] { 1111, 1112, 1114 })]
    [InlineData(3, new[] { 1211, 1212, 1214 })]
    [InlineData(4, new[] { 1311, 1312 })]
    [InlineData(5, new[] { 1412, 1414 })]
    [InlineData(6, new[] { 1511, 1512, 1514 })]
    [InlineData(7, new[] { 1611, 1612, 1614 })]
    public void Stage7_FirstVisit_PlaysTheIntro_ThenTheBossMusicAndPlay(int world, int[] rows)
    {
        string name = Scenes.Worlds[world];
        ReadySpace(gm => { gm.World_Country[world] = true; typeof(GameManager).GetField(name + "_max").SetValue(gm, 6); });
        EnterStage(world, 7);
        Assert.True(UI.Camera_Tab_AB);
        Assert.Equal(UIManager.G_Status.Cutscenes, UI.Game_Status);
        Assert.False(UI.UiObject[0].activeSelf || UI.UiObject[1].activeSelf);
        bool Seen() => ((bool[])typeof(GameManager).GetField("Skip_" + name).GetValue(GM))[0];
        var lines = ReadDialog(Seen);
        Assert.Equal(rows.Select(r => "US " + r), lines.Where(l => l != "US 0"));
        Assert.True(RunUntil(() => UI.Game_Status == UIManager.G_Status.Playing, 1f));
        Assert.False(UI.Camera_Tab_AB);
        Assert.True(UI.UiObject[0].activeSelf && UI.UiObject[1].activeSelf && UI.UiObject[11].activeSelf);
        Assert.True(((bool[])typeof(PlayerData).GetField("Skip_" + name).GetValue(Saved()))[0]);
        var music = UI.stage_music.GetComponent<AudioSource>();
        Assert.True(music.clip.name == "BGM_" + name + "_1" && music.isPlaying && music.loop);
        Assert.Empty(Engine.Exceptions);
    }

    // Once a world's stage-7 intro was seen, a call for it starts nothing and leaves the dialog window closed.
    [Fact]
    public void Stage7_IntroSeen_TheDialogWindowStaysClosed()
    {
        ReadySpace(gm => { gm.World_Country[1] = true; gm.Red_max = 6; gm.Skip_Red[0] = true; });
        EnterStage(1, 7);
        Assert.Equal(UIManager.G_Status.Playing, UI.Game_Status);
        LangUI.Message_stage_07();
        Assert.False(UI.UiObject[15].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // Back in the ready space after red stage 2 the mystery card's lesson plays, and straight after it the money
    // card's once red stage 4 is cleared too; the ready space's music starts only after the second.
    [Fact]
    public void CardLessons_ChainWhenBothAreDue_MusicStartsAfterTheSecond()
    {
        ReadySpace(gm => { gm.Red_Clear[1] = gm.Red_Clear[3] = true; });
        var music = UI.stage_music.GetComponent<AudioSource>();
        var lines = ReadDialog(() => GM.Skip_T_CardAdd);
        Assert.Equal(new[] { "US 120", "US 121", "US 122" }, lines);
        Assert.False(music.isPlaying);
        Assert.True(UI.UiObject[15].activeSelf);
        lines = ReadDialog(() => GM.Skip_D_CardAdd);
        Assert.Equal(new[] { "US 130", "US 131", "US 132" }, lines);
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        Assert.False(UI.UiObject[15].activeSelf);
        Assert.True(music.clip.name == "BGM_Stronghold_1" && music.isPlaying);
        var saved = Saved();
        Assert.True(saved.Skip_T_CardAdd && saved.Skip_D_CardAdd && !saved.Skip_New_CardAdd);
        Assert.Empty(Engine.Exceptions);
    }

    // At each death the player is told off with the line for that death: one line each for the first ten, then
    // one of ten at random; the lose panel's result and its button back show when the lines are done.
    [Theory]
    [InlineData(1, "US 50", "serious")]
    [InlineData(7, "US 56", "normal")]
    [InlineData(12, "US 6", "")]
    public void Defeat_LineForTheDeathCount_ThenTheLosePanel(int deaths, string line, string face)
    {
        ReadySpace(gm => gm.World_Country[1] = true);
        EnterStage(1, 1);
        GM.Player_P.DeathCount = deaths;
        UI.UiObject[13].SetActive(true);
        LangUI.Message_Player_Lose();                    // what the player's death calls
        var comeBack = UI.GetComponent<UI_focus>().Lose_ComeBack.gameObject;   // live only after the lines
        Assert.False(comeBack.activeSelf);
        var lines = ReadDialog(() => comeBack.activeSelf);
        Assert.StartsWith(line, lines.Single());
        Assert.False(UI.UiObject[15].activeSelf);
        if (face != "") Assert.True(LangUI.Character_R.GetComponentsInChildren<Animator>(true)[1].GetBool(face));
        Assert.Empty(Engine.Exceptions);
    }

    // The secret room, found once: its dance and lines, then the card it holds.
    [Fact]
    public void SecretRoom_Once_GrantsItsCard()
    {
        ReadySpace();
        var every = UI.GetComponent<EveryButton>();
        every.Secret_Room();                            // its button
        Assert.Equal("se_Kacha", AudioManager.Singleton._AudioSourceList[0]._AudioSource.clip.name);
        var lines = ReadDialog(() => GM.Skip_Secret_Room);
        Assert.Equal(Enumerable.Range(181, 8).Select(i => "US " + i), lines.Where(l => l != "US 0"));
        Assert.True(RunUntil(() => GM.TopCard[11], 2f));
        Assert.True(UI.UI_Top_Card[11].activeSelf && UI.AddCardFX.isPlaying);
        Assert.True(Saved().Skip_Secret_Room);
        every.Secret_Room();
        Engine.Frame(Dt);
        Assert.False(UI.UiObject[15].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // The demo ends after the red world's cutscene: its closing lines, then the title, with the demo's cards kept.
    [Fact]
    public void DemoEnd_AfterTheRedCutscene_ThenTheTitle()
    {
        ReadySpace(gm => { gm.Demo_Ver = true; gm.Skip_Red[0] = true; });
        UI.WhatWorld = UIManager.StageWorld.Red;
        Flow.GoToWinsCutscenesScene();
        Assert.True(RunUntil(() => Active == "CutScenes_Red"));
        var story = Object.FindObjectOfType<Language>();
        ClickThrough(story.CutScenes_Message, story.ImageNext, () => story.Text_Message.text, () => UI.UiObject[15].activeSelf);
        Assert.Equal("CutScenes_Red", Active);
        var lines = ReadDialog(() => Active == Scenes.Title);
        Assert.Equal(new[] { "US 200", "US 201", "US 202" }, lines);
        Settle();
        Assert.Equal(UIManager.G_Status.GameTitle, UI.Game_Status);
        var saved = Saved();
        Assert.True(saved.TopCard[4] && saved.TopCard[5] && saved.DownCard[3] && saved.DownCard[4] && saved.Skip_Red[1]);
        Assert.Empty(Engine.Exceptions);
    }

    // Job 25. A cage room, open once its world's cutscene was seen, counts down; pushed early its gate only
    // rattles. At OPEN the visit plays, gives its EXP and restarts the countdown at three minutes.
    [Fact]
    public void CageRoom_OpensOnlyOnOpen_VisitGivesEXP_CountdownRestarts()
    {
        ReadySpace(gm => { gm.Skip_Red[1] = gm.Skip_Cage = true; });
        UI.Cage_room_Open[0] = 2;
        Cages();
        Assert.True(UI.UiObject[18].activeSelf && UI.P_room[0].activeSelf);
        Assert.True(RunUntil(() => UI.reciprocal[0].text == "0：01", 2f));
        var channel = AudioManager.Singleton._AudioSourceList[0]._AudioSource;
        PointerHost.Click(UI.P_room[0]);
        Assert.Equal("se_Push_IronGate", channel.clip.name);
        Assert.False(UI.UiObject[15].activeSelf);

        Assert.True(RunUntil(() => UI.reciprocal[0].text == "OPEN", 3f));
        float exp = GM.Player_P.player_EXP;
        PointerHost.Click(UI.P_room[0]);
        Assert.Equal("se_Kacha", channel.clip.name);
        Assert.Equal(UIManager.G_Status.Cutscenes, UI.Game_Status);
        var lines = ReadDialog(() => UI.Cage_room_Open[0] > 0);
        Assert.Equal(new[] { "US 1021", "US 1022" }, lines);
        float gained = GM.Player_P.player_EXP - exp;
        Assert.InRange(gained, 501, 1000);                      // 500 to 999, and one for this first visit
        Assert.Equal("US 401" + gained, LangUI._03_LvUp[3].text);
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        Assert.True(RunUntil(() => UI.reciprocal[0].text == "3：00", 1.1f));
        Assert.True(RunUntil(() => UI.reciprocal[0].text == "2：59", 1.1f));
        var saved = Saved();
        Assert.Equal(1, saved.GoodVibes_1);
        Assert.Equal(GM.Player_P.player_EXP, saved.player_EXP);
        Assert.Empty(Engine.Exceptions);
    }

    // Each room greets and rewards by how often it was visited: the EXP band rises at 8 and 14 visits, and the
    // 7th, 14th and 21st visits raise the level cap.
    [Theory]
    [InlineData(2, 6, 1121, 500, true)]
    [InlineData(3, 8, 1223, 1000, false)]
    [InlineData(4, 13, 1323, 1000, true)]
    [InlineData(5, 14, 1425, 2000, false)]
    [InlineData(6, 20, 1525, 2000, true)]
    [InlineData(7, 0, 1621, 500, false)]
    public void CageRoom_VisitsCounted_BandAndCapByCount(int room, int visits, int greeting, int band, bool capRaised)
    {
        var counter = typeof(GameManager).GetField("GoodVibes_" + room);
        ReadySpace(gm =>
        {
            counter.SetValue(gm, visits);
            ((bool[])typeof(GameManager).GetField("Skip_" + Scenes.Worlds[room]).GetValue(gm))[1] = gm.Skip_Cage = true;
            gm.Player_P.player_LVMax = 10;
        });
        Cages();
        UI.Cage_room_Open[room - 1] = -1;
        Engine.Frame(Dt);
        PointerHost.Click(UI.P_room[room - 1]);
        float exp = GM.Player_P.player_EXP;
        var lines = ReadDialog(() => UI.Cage_room_Open[room - 1] > 0);
        Assert.Equal(new[] { "US " + greeting, "US " + (greeting + 1) }, lines);
        Assert.Equal(visits + 1, (int)counter.GetValue(GM));
        Assert.InRange(GM.Player_P.player_EXP - exp - (visits + 1), band, 2 * band - 1);
        Assert.Equal(capRaised ? 11 : 10, GM.Player_P.player_LVMax);
        Assert.StartsWith(capRaised ? "US 402" : "US 401", LangUI._03_LvUp[3].text);
        Assert.Empty(Engine.Exceptions);
    }

    // The cage menu tells about the cages the first time it is pressed; afterwards it opens and closes the rooms.
    [Fact]
    public void CageMenu_FirstPressExplains_ThenOpensAndCloses()
    {
        ReadySpace(gm => gm.Skip_Red[1] = true);
        var menu = Cages();
        PointerHost.Click(menu.gameObject);
        var lines = ReadDialog(() => GM.Skip_Cage);
        Assert.Equal(new[] { "US 301", "US 302", "US 303" }, lines);
        Assert.False(menu.P_Room);
        Assert.True(Saved().Skip_Cage);
        Assert.True(RunUntil(() => !UI.UiObject[15].activeSelf, 1f));
        PointerHost.Click(menu.gameObject);
        Assert.True(menu.P_Room && menu.GetComponent<Animator>().GetBool("P_Room"));
        PointerHost.Click(menu.gameObject);
        Assert.False(menu.P_Room || menu.GetComponent<Animator>().GetBool("P_Room"));
        Assert.Empty(Engine.Exceptions);
    }

    // A room button selected by pad links left and right to the nearest open rooms beside it.
    [Fact]
    public void RoomSelected_LinksToTheNearestOpenRooms()
    {
        ReadySpace(gm => gm.Skip_Red[1] = gm.Skip_Yellow[1] = gm.Skip_Blue[1] = gm.Skip_Indigo[1] = true);
        Cages();
        var rooms = UI.GetComponent<UI_focus>().focus_Room;
        EventSystem.current.SetSelectedGameObject(rooms[2].gameObject);
        Assert.Equal((rooms[0], rooms[4]), (rooms[2].navigation.selectOnLeft, rooms[2].navigation.selectOnRight));
        EventSystem.current.SetSelectedGameObject(rooms[4].gameObject);
        Assert.Equal((rooms[2], rooms[5]), (rooms[4].navigation.selectOnLeft, rooms[4].navigation.selectOnRight));
        Assert.Empty(Engine.Exceptions);
    }
}
