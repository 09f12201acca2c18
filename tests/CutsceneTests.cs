using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using static FlowScene;

// Job 6: story cutscenes and the ending (Language, UI_Character, Anime_Button, Ending_Show).
public class CutsceneTests
{
    static Language Cutscene => Object.FindObjectOfType<Language>();

    [Fact]
    public void WorldCutscene_TypesLinesByLanguage_NextAdvances_SavesProgress_LoadsReadySpace()
    {
        ReadySpace(gm => { gm.World_Country[1] = gm.Skip_Red[0] = true; gm.Red_max = 6; gm.Player_Language = 3; });
        EnterStage(1, 7);
        GM.Stage_Kill = GM.Stage_Target = 1;            // the stage's goal met: won once its first ten seconds pass
        Assert.True(RunUntil(() => UI.Game_Status == UIManager.G_Status.Win, 12f));
        Assert.True(RunUntil(() => Active == "CutScenes_Red"));
        var lang = Cutscene;
        Assert.True(RunUntil(() => lang.Text_Message.text.Length > 0));
        Assert.Equal("J", lang.Text_Message.text);      // typed one character at a time
        Engine.Frame(Dt);
        Assert.Equal("JP", lang.Text_Message.text);
        RunUntil(() => false, 0.5f);
        Assert.Equal("JP 1001", lang.Text_Message.text);
        Assert.Equal("JP 2", lang.Text_Name_R.text);
        Assert.Equal("JP 3", lang.Text_Name_L.text);
        Assert.True(lang.ImageNext.enabled);
        var portraits = lang.Character_R.GetComponent<UI_Character>().Character_List;
        Assert.Equal(new[] { (int)UI_Character.Character_NO.P01_Red }, Enumerable.Range(0, portraits.Length).Where(i => portraits[i].activeSelf));
        RunUntil(() => false, 2f);
        Assert.Equal("JP 1001", lang.Text_Message.text); // waits for Next

        var lines = ClickThrough(lang.CutScenes_Message, lang.ImageNext, () => lang.Text_Message.text, () => Active == Scenes.ReadySpace);
        Assert.Equal(Enumerable.Range(1001, 14).Select(i => "JP " + i), lines);
        Settle();
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        var saved = Saved();
        Assert.True(saved.Skip_Red[1]);
        Assert.True(saved.World_Country[2]);
        Assert.True(UI.UiObject[18].activeSelf && UI.P_room[0].activeSelf);   // the red cage room is open
        Assert.Empty(Engine.Exceptions);
    }

    // The first new game plays the story: its slow line types at half a second a character; it grants the first
    // cards, saves that the story was seen and leaves the player in the ready space.
    [Fact]
    public void Story_SlowLineTypesSlowly_GrantsFirstCards_SavesItWasSeen()
    {
        Boot();
        GM.Player_Language = 2;
        NewGame();
        Assert.Equal(Scenes.CutScenes, Active);
        var lang = Cutscene;
        var lines = ClickThrough(lang.CutScenes_Message, lang.ImageNext, () => lang.Text_Message.text, () => lang.Text_Message.text == "TW 13");
        Assert.Equal(new[] { "TW 11", "TW 12" }, lines);
        PointerHost.Click(lang.CutScenes_Message);
        RunUntil(() => false, 1.05f);
        Assert.Equal("TW", lang.Text_Message.text);
        RunUntil(() => false, 1.5f);
        Assert.Equal("TW 14", lang.Text_Message.text);

        lines = ClickThrough(lang.CutScenes_Message, lang.ImageNext, () => lang.Text_Message.text, () => GM.Skip_Story, 90f);
        Assert.Equal(Enumerable.Range(14, 13).Concat(Enumerable.Range(31, 12)).Select(i => "TW " + i), lines);
        Assert.False(lang.gameObject.activeSelf);
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        Assert.True(GM.TopCard[0] && GM.TopCard[1] && GM.DownCard[0] && GM.DownCard[1]);
        Assert.True(Saved().Skip_Story);
        Assert.Empty(Engine.Exceptions);
    }

    // Each world's cutscene, reached when its stage 7 is won, unlocks what comes next; the third of yellow, green
    // and blue opens indigo.
    [Theory]
    [InlineData(2, new bool[0], new[] { 3, 4, 5 })]
    [InlineData(3, new[] { false, true, true }, new[] { 6 })]
    [InlineData(4, new[] { true, false, false }, new int[0])]
    [InlineData(5, new bool[0], new int[0])]
    [InlineData(6, new bool[0], new[] { 7 })]
    public void WorldCutscene_UnlocksTheNextWorlds(int world, bool[] yellowGreenBlueDone, int[] opened)
    {
        ReadySpace();
        bool[] Skip(int w) => (bool[])typeof(GameManager).GetField("Skip_" + Scenes.Worlds[w]).GetValue(GM);
        for (int i = 0; i < yellowGreenBlueDone.Length; i++) Skip(3 + i)[1] = yellowGreenBlueDone[i];
        Skip(world)[0] = true;
        UI.WhatWorld = (UIManager.StageWorld)world;
        Flow.GoToWinsCutscenesScene();
        Assert.True(RunUntil(() => Active == "CutScenes_" + Scenes.Worlds[world]));
        var lang = Cutscene;
        ClickThrough(lang.CutScenes_Message, lang.ImageNext, () => lang.Text_Message.text, () => Active == Scenes.ReadySpace);
        Settle();

        var saved = Saved();
        Assert.True(((bool[])typeof(PlayerData).GetField("Skip_" + Scenes.Worlds[world]).GetValue(saved))[1]);
        Assert.Equal(opened, Enumerable.Range(3, 5).Where(w => saved.World_Country[w]));
        Assert.True(UI.P_room[world - 1].activeSelf);
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        Assert.Empty(Engine.Exceptions);
    }

    // The last world's cutscene leads to the ending: the credits are written in the chosen language and roll
    // while the bars leave the screen, the throne scene plays, the ending is saved and the title comes back.
    [Fact]
    public void LastCutscene_LeadsToTheEnding_CreditsRoll_EndingSaved_BackToTitle()
    {
        ReadySpace(gm => gm.Skip_Violet[0] = true);
        UI.WhatWorld = UIManager.StageWorld.Violet;
        Flow.GoToWinsCutscenesScene();
        Assert.True(RunUntil(() => Active == "CutScenes_Violet"));
        var lang = Cutscene;
        ClickThrough(lang.CutScenes_Message, lang.ImageNext, () => lang.Text_Message.text, () => Active == Scenes.Ending);
        Assert.True(Saved().Skip_Violet[1]);

        var ending = Cutscene;
        var show = Object.FindObjectOfType<Ending_Show>();
        Assert.True(RunUntil(() => ending.Text_Message.text == "US 2001"));
        Assert.Equal(new[] { "US 2003", "US 2004", "US 2005", "US 2006", "US 2007", "US 2008", "US 2009" },
            new[] { ending.Text_Program, ending.Text_Translation, ending.Text_Stage, ending.Text_API, ending.Text_TestPlay, ending.Text_Music, ending.Text_BGMList }.Select(t => t.text));
        Assert.True(RunUntil(() => show.Maou_anim.GetBool("Shrink")));
        Assert.True(UI.UiObject[0].transform.localPosition.y < -750f && show.Throne_anim.GetBool("Zoom"));
        show.SendMessage("anim_use_SitDown");           // the throne clip's event
        Assert.True(show.Maou_anim.GetBool("Turn"));
        Assert.True(RunUntil(() => GM.Get_Ending, 40f));
        Assert.True(Saved().Get_Ending);
        Assert.True(UI.UiObject[0].transform.localPosition.y <= -1200f && UI.UiObject[6].transform.localPosition.y >= 1200f);   // the bars have left
        Assert.True(ending.ThanksList_Obj.transform.localPosition.y > 500f);
        Assert.True(RunUntil(() => Active == Scenes.Title));
        Assert.Equal(UIManager.G_Status.GameTitle, UI.Game_Status);
        Assert.Empty(Engine.Exceptions);
    }

    // The cutscene's animation tester: it shows each seat's character, sends each trigger to the character now in
    // its seat, and Space puts the seat's chosen character back alone.
    [Fact]
    public void AnimeButtons_DriveTheCharacterInTheirSeat()
    {
        Boot();
        NewGame();
        var lang = Cutscene;
        var seat = lang.Character_R.GetComponent<UI_Character>();
        Anime_Button tester = null;
        Engine.Build(() =>
        {
            tester = new GameObject("Anime_Button").AddComponent<Anime_Button>();
            tester.Character_Seats = new[] { lang.Character_L, lang.Character_Lb, lang.Character_Rb, lang.Character_R };
            tester.Seats_NO = 3;
        });
        Engine.Frame(Dt);
        var syouMei = seat.Character_List[(int)UI_Character.Character_NO.SyouMei];
        tester.A_go_IN();
        Assert.True(syouMei.GetComponent<Animator>().GetBool("go_IN"));

        seat.Character_is = UI_Character.Character_NO.MaOu;
        seat.Show_Character();
        Input.TapKey(KeyCode.Space);
        Engine.Frame(Dt);
        Assert.False(syouMei.activeSelf);
        var maOu = seat.Character_List[(int)UI_Character.Character_NO.MaOu];
        tester.A_shy_angry();
        Assert.True(maOu.activeSelf && maOu.GetComponent<Animator>().GetBool("angry"));
        Assert.Empty(Engine.Exceptions);
    }
}
