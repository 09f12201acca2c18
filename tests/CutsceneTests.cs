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
        Boot();
        GM.Skip_Story = GM.Skip_Training = true;
        GM.World_Country[1] = true;
        GM.Skip_Red[0] = true;
        GM.Red_max = 6;
        GM.Player_Language = 3;
        NewGame();
        EnterStage(1, 7);
        Flow.GoToWinsCutscenesScene();                  // what clearing stage 7 calls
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
        RunUntil(() => false, 2f);
        Assert.Equal("JP 1001", lang.Text_Message.text); // waits for Next

        var lines = ClickThrough(lang.CutScenes_Message, () => lang.Text_Message.text, () => Active == Scenes.ReadySpace);
        Assert.Equal(Enumerable.Range(1001, 14).Select(i => "JP " + i), lines.Where(l => l.Length == 7));
        Settle();
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        var saved = Saved();
        Assert.True(saved.Skip_Red[1]);
        Assert.True(saved.World_Country[2]);
        Assert.True(UI.UiObject[18].activeSelf && UI.P_room[0].activeSelf);   // the red cage room is open
        Assert.Empty(Engine.Exceptions);
    }
}
