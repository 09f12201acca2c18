using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static MiscScene;

// Job 27: controller navigation (UI_focus, UI_focus_null, UseToggle_close_PZone, PageView, Use_Controller).
public class NavigationTests
{
    static GameManager ReadyWithCards(System.Action<GameManager> more = null)
    {
        return ReadySpace(g =>
        {
            Scenes.PutCard(g, "A", 1); Scenes.PutCard(g, "B", 2); Scenes.PutCard(g, "C", 3);
            g.DownCard[0] = g.DownCard[1] = g.DownCard[2] = true;
            g.TopCard[0] = g.TopCard[7] = true;
            more?.Invoke(g);
        });
    }

    static string Clip => AudioManager.Singleton._AudioSourceList[0]._AudioSource.clip.name;

    // The job: in the ready space a pad press locks the cursor and shows the bumper hints, the first tab takes focus,
    // the triggers and bumpers jump between tabs, the tabs lead on to the cards, and a key frees the cursor again.
    [Fact]
    public void Pad_FocusesTabs_BumpersJump_TabsLeadToCards_KeyFreesCursor()
    {
        ReadyWithCards();
        var f = Focus;
        PadPress();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Engine.Frame();
        Assert.True(UI.Player_Use_Controller && f.Toggle_L1_LB.enabled);
        Assert.Equal(f.focus_Toggle_L1.gameObject, Selected);

        Input.SetAxis("RT", 1f);
        Engine.Frame();
        Input.SetAxis("RT", 0f);
        Assert.Equal(f.focus_Toggle_R1.gameObject, Selected);
        Input.TapButton("LB");
        Engine.Frame();
        Assert.Equal(f.focus_Toggle_L2.gameObject, Selected);
        Engine.Frame();
        PointerHost.Move(MoveDirection.Right);
        Assert.Equal(f.focus_Toggle_R2.gameObject, Selected);
        Engine.Frame();
        PointerHost.Move(MoveDirection.Down);
        Assert.Equal(f.focus_Dcard[0].gameObject, Selected);

        Input.TapKey(KeyCode.Space);
        Engine.Frame();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Engine.Frame();
        Assert.False(UI.Player_Use_Controller || f.Toggle_L1_LB.enabled);
        Assert.Empty(Engine.Exceptions);
    }

    // Pad moves from a card follow the links its navigation script sets: along the lower row, up to the first top card
    // and along the top row to the next shown card.
    [Fact]
    public void Pad_MovesBetweenCardsByTheirLinks()
    {
        ReadyWithCards();
        PadPress();
        Engine.Frame();
        Focus.focus_Dcard[0].Select();
        foreach (var (move, card) in new[] { (MoveDirection.Right, "D_card(B)"), (MoveDirection.Up, "Top_Card_1"), (MoveDirection.Right, "Top_Card_8") })
        {
            Assert.True(PointerHost.Move(move));
            Assert.Equal(card, Selected.name);
        }
        Assert.Empty(Engine.Exceptions);
    }

    // Down from the first lower card leads to the cage menu's button, shown once red's cage room is open.
    [Fact]
    public void Pad_DownFromTheFirstLowerCard_ReachesTheCageMenu()
    {
        ReadyWithCards(g => g.Skip_Red[1] = true);
        PadPress();
        Engine.Frame();
        Focus.focus_Dcard[0].Select();
        Assert.True(PointerHost.Move(MoveDirection.Down));
        Assert.Equal(Cage.gameObject, Selected);
        Assert.Empty(Engine.Exceptions);
    }

    // With a pad at Start the title focuses New Game; Options moves focus into the panel once the title menu closes
    // (UI_focus_null), and back to the title the closing options panel hands focus back to New Game.
    [Fact]
    public void Title_PadAtStart_FocusFollowsTheOpenPanel()
    {
        Title(pad: true);
        Assert.True(UI.Player_Use_Controller);
        Engine.Frame();
        Assert.Equal("NewGame", Selected.name);

        Scenes.Named("Option").GetComponent<Button>().Select();
        PointerHost.Submit();
        Engine.Frame();
        Assert.Equal(UIManager.G_Status.Option, UI.Game_Status);
        Assert.Equal(Focus.focus_US.gameObject, Selected);

        Focus.focus_To_title.Select();
        PointerHost.Submit();
        Assert.Null(Selected);
        Engine.Frame();
        Assert.Equal("NewGame", Selected.name);
        Assert.Empty(Engine.Exceptions);
    }

    // A new game's story cutscene: the pad starts on its message window.
    [Fact]
    public void StoryCutscene_PadStartsOnTheMessageWindow()
    {
        Title(pad: true);
        Engine.Frame();
        PointerHost.Submit();
        for (int i = 0; i < 600 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != Scenes.CutScenes; i++)
            Engine.Frame();
        EventSystem.current.SetSelectedGameObject(null);
        Engine.Frame();
        Assert.Equal("CutScenes_Message", Selected.name);
        Assert.Empty(Engine.Exceptions);
    }

    // The story has shown the first cards; with its message window hidden, the pad falls back to the first top card.
    [Fact]
    public void StoryCutscene_MessageWindowHidden_PadFallsBackToTheFirstCard()
    {
        Title();
        PointerHost.Click(Scenes.Named("NewGame"));
        for (int i = 0; i < 600 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != Scenes.CutScenes; i++)
            Engine.Frame();
        GameObject message = Object.FindObjectOfType<Language>().CutScenes_Message;
        for (int i = 0; i < 60 && !GameManager.instance.TopCard[0]; i++)
        {
            PointerHost.Click(message);
            Engine.Run(1f);
        }
        message.SetActive(false);
        PadPress();
        EventSystem.current.SetSelectedGameObject(null);
        Engine.Frame();
        Assert.Equal("Top_Card_1", Selected.name);
        Assert.Empty(Engine.Exceptions);
    }

    // Nothing selected with the pad in use: each screen and state takes its own default.
    [Theory]
    [InlineData(false, UIManager.G_Status.LevelUp, "UiObject_3")]
    [InlineData(false, UIManager.G_Status.StageSelect, "UiObject_4")]
    [InlineData(false, UIManager.G_Status.Option, "UiObject_5")]
    [InlineData(false, UIManager.G_Status.Cutscenes, "Message_Box")]
    [InlineData(true, UIManager.G_Status.Playing, "D_card(A)")]
    [InlineData(true, UIManager.G_Status.Win, "Win_ComeBack")]
    [InlineData(true, UIManager.G_Status.Lose, "Lose_ComeBack")]
    [InlineData(true, UIManager.G_Status.Pausing, "Pause_ComeBack")]
    public void NothingSelected_PadSelectsTheScreensDefault(bool stage, UIManager.G_Status status, string expected)
    {
        ReadyWithCards();
        if (stage) Stage();
        PadPress();
        UI.Game_Status = status;
        EventSystem.current.SetSelectedGameObject(null);
        Engine.Frame();
        Assert.Equal(expected, Selected.name);
        Assert.Empty(Engine.Exceptions);
    }

    // The first tab's right neighbour is rebuilt for the screen its tab opened.
    [Theory]
    [InlineData(1, "Lv")]
    [InlineData(2, "World_Stronghold")]
    [InlineData(3, "US")]
    public void FirstTab_RightLeadsIntoTheOpenScreen(int tab, string expected)
    {
        ReadyWithCards();
        var f = Focus;
        PadPress();
        new Selectable[] { f.focus_Toggle_L1, f.focus_Toggle_L2, f.focus_Toggle_R1, f.focus_Toggle_R2 }[tab].Select();
        PointerHost.Submit();
        f.focus_Toggle_L1.Select();
        Engine.Frame();
        Assert.Equal(expected, f.focus_Toggle_L1.navigation.selectOnRight.name);
        Assert.True(f.focus_Toggle_L1.navigation.selectOnRight.gameObject.activeInHierarchy);
        Assert.Empty(Engine.Exceptions);
    }

    // Playing: the bumpers step through the lower cards that are shown, wrapping at both ends.
    [Fact]
    public void Playing_BumpersCycleTheShownCards()
    {
        ReadyWithCards();
        Stage();
        PadPress();
        Engine.Frame();
        Assert.Equal("D_card(A)", Selected.name);
        foreach (var (button, card) in new[] { ("RB", "B"), ("RB", "C"), ("RB", "A"), ("LB", "C") })
        {
            Input.TapButton(button);
            Engine.Frame();
            Assert.Equal("D_card(" + card + ")", Selected.name);
        }
        Assert.Empty(Engine.Exceptions);
    }

    // Playing with the first lower card hidden: a bumper landing on its place leaves the shown card selected.
    [Fact]
    public void Playing_BumpersPassTheHiddenFirstCard()
    {
        ReadyWithCards(g => g.DownCard[0] = false);
        Stage();
        PadPress();
        Focus.focus_Dcard[1].Select();
        foreach (var (button, card) in new[] { ("RB", "B"), ("RB", "C"), ("RB", "C"), ("RB", "B"), ("LB", "B"), ("LB", "C") })
        {
            Input.TapButton(button);
            Engine.Frame();
            Assert.Equal("D_card(" + card + ")", Selected.name);
        }
        Assert.Empty(Engine.Exceptions);
    }

    // The page arrows move the card row, swap which arrow shows and take the focus; the right stick pins the bar.
    [Fact]
    public void PageArrows_TurnThePage_StickPinsTheBar()
    {
        ReadyWithCards();
        var f = Focus;
        var row = f.focus_Tcard[0].transform.parent;
        PadPress();
        f.focus_R_arrow.Select();
        PointerHost.Submit();
        Assert.Equal(-1200f, row.localPosition.x);
        Assert.Equal(f.focus_L_arrow.gameObject, Selected);
        Assert.Equal("se_FlipPage_R", Clip);
        Engine.Frame();
        Assert.True(f.focus_L_arrow.gameObject.activeSelf && !f.focus_R_arrow.gameObject.activeSelf);

        PointerHost.Submit();
        Engine.Frame();
        Assert.Equal(0f, row.localPosition.x);
        Assert.True(!f.focus_L_arrow.gameObject.activeSelf && f.focus_R_arrow.gameObject.activeSelf);
        Assert.Equal(f.focus_R_arrow.gameObject, Selected);
        Assert.Equal("se_FlipPage_L", Clip);

        Input.SetAxis("Horizontal_Right", 1f);
        Engine.Frame();
        Assert.Equal(1f, f.Top_bar.value);
        Assert.Equal(f.focus_L_arrow.gameObject, Selected);
        Assert.Empty(Engine.Exceptions);
    }

    // With the cage room open, moving onto a tab closes the room.
    [Fact]
    public void TabSelected_ClosesTheOpenCageRoom()
    {
        ReadyWithCards(g => { g.Skip_Red[1] = true; g.Skip_Cage = true; });
        var cage = Cage;
        PointerHost.Click(cage.gameObject);
        cage.Room_Canvas.SetActive(true);
        Assert.True(cage.P_Room && cage.GetComponent<Animator>().GetBool("P_Room"));

        Focus.focus_Toggle_R1.Select();
        Assert.False(cage.P_Room || cage.GetComponent<Animator>().GetBool("P_Room"));
        Assert.Equal(Focus.focus_Tcard[0], cage.GetComponent<Button>().navigation.selectOnDown);
        Assert.Empty(Engine.Exceptions);
    }

    // Pad input locks the cursor only with a pad plugged in and past the triggers' dead zone; a click frees it.
    [Fact]
    public void Cursor_LocksOnPadInputPastDeadZone_ClickFreesIt()
    {
        Title();
        Input.TapButton("A");
        Engine.Frame();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);

        Input.JoystickNames = new[] { "pad" };
        Input.SetAxis("LT", 0.05f);
        Engine.Frame();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Input.SetAxis("LT", 0.06f);
        Engine.Frame();
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.True(UI.Player_Use_Controller);

        Input.SetAxis("LT", 0f);
        Input.TapMouseButton(0);
        Engine.Frame();
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.False(UI.Player_Use_Controller);
        Assert.Empty(Engine.Exceptions);
    }
}
