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
        Boot();
        GM.Skip_Story = true;
        NewGame();
        UI.Player_Use_Controller = pad;
        EnterStage(0, 1);
        Assert.Equal("04_Stronghold_01", Active);
        Assert.True(UI.UiObject[15].activeSelf);
        var lines = ReadDialog(() => GM.Skip_Training);
        Assert.Equal(expected, lines);
        Assert.Equal("US 100", LangUI.Text_Name_R.text);
        Assert.True(RunUntil(() => !UI.UiObject[15].activeSelf, 1f));
        Assert.Equal(UIManager.G_Status.Playing, UI.Game_Status);
        Assert.True(UI.WorldCountry[1].transform.GetChild(0).gameObject.activeSelf);
        var saved = Saved();
        Assert.True(saved.Skip_Training && saved.World_Country[1]);
        Assert.Empty(Engine.Exceptions);
    }
}
