using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

// Job 1: boot the title (GameManager, UIManager, AudioManager, Language_UI, UI_focus, Use_Controller) through the
// example's scene builders, and the rules it rests on: single kept managers, the save loaded at start, the first
// start's language, and where the title's new game leads.
public class StartTests
{
    static GameManager GM => GameManager.instance;
    static UIManager UI => UIManager.UI_instance;
    static string[] TitleTexts => System.Array.ConvertAll(UI.GetComponent<Language_UI>()._01_Title, t => t.text);
    static string Saved(string file) => Path.Combine(Application.persistentDataPath, file);

    static void Boot(string dataPath = null, SystemLanguage language = SystemLanguage.English)
    {
        Scenes.ResetGame(dataPath);
        Application.systemLanguage = language;
        Engine.LoadScene(Scenes.Title);
        Engine.Frame();
    }

    // Runs the start (Program.Main) on the save folder (a new one when null) and any further arguments with the typed
    // lines; what it printed.
    static string Start(string save, string typed, params string[] more)
    {
        Scenes.ResetGame(save);
        var output = new StringWriter();
        var (stdout, stdin) = (System.Console.Out, System.Console.In);
        System.Console.SetOut(output);
        System.Console.SetIn(new StringReader(typed));
        try { Program.Main(new[] { Application.persistentDataPath }.Concat(more).ToArray()); }
        finally { System.Console.SetOut(stdout); System.Console.SetIn(stdin); }
        return output.ToString();
    }

    // What the start printed after the (first) typed line.
    static string Printed(string output, string line)
    {
        int from = output.IndexOf("> " + line + "\n") + line.Length + 3, to = output.IndexOf("\n> ", from);
        return output.Substring(from, (to < 0 ? output.Length : to + 1) - from);
    }

    // Clicks New Game and runs until the fade has loaded the next scene and faded back in.
    static void NewGame()
    {
        PointerHost.Click(GameObject.Find("NewGame"));
        for (int i = 0; i < 300 && SceneManager.GetActiveScene().name == Scenes.Title; i++) Engine.Frame();
        Engine.Run(2.5f);
    }

    [Fact]
    public void Job1_TitleBootsOnAFreshFolder_CardDataCreated_TitleShownInTheSystemLanguage()
    {
        Boot();
        UI.Copyright.GetComponent<Animator>().Play("END");   // the opening clip ends
        Engine.Frame();

        Assert.Empty(Engine.Exceptions);
        Assert.True(File.Exists(Saved("card_data.txt")));
        Assert.False(GM.SaveDataArimasu);
        Assert.Equal(UIManager.G_Status.GameTitle, UI.Game_Status);
        Assert.True(UI.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(UI.Copyright.activeSelf || UI.UiObject[0].activeSelf || UI.UiObject[6].activeSelf || UI.UiObject[10].activeSelf);
        Assert.Equal(new[] { "US 2", "US 3", "US 4" }, TitleTexts);
    }

    // Without a save the system language picks the text (any other language gives US) and is saved at once.
    [Theory]
    [InlineData(SystemLanguage.Japanese, 3, "JP 2")]
    [InlineData(SystemLanguage.ChineseTraditional, 2, "TW 2")]
    [InlineData(SystemLanguage.Korean, 1, "US 2")]
    public void FirstStart_TakesTheSystemLanguage_AndSavesIt(SystemLanguage system, int code, string newGameText)
    {
        Boot(language: system);

        Assert.Equal(newGameText, TitleTexts[0]);
        var saved = JsonUtility.FromJson<PlayerData>(GM.DecryptString(File.ReadAllText(Saved("player_data.txt")), "SAVE_ENCRYPTION_KEY"));
        Assert.Equal(code, saved.Player_Language);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SecondManagers_DestroyThemselves_TheTitlesAreKept()
    {
        Boot();
        var kept = (GM, UI, AudioManager.Singleton);

        Engine.LoadScene(Scenes.ReadySpace);   // a scene holding its own copies
        Engine.Frame();

        Assert.Equal(kept, (Assert.Single(Object.FindObjectsOfType<GameManager>()), Assert.Single(Object.FindObjectsOfType<UIManager>()),
            Assert.Single(Object.FindObjectsOfType<AudioManager>())));
        Assert.Equal(kept, (GM, UI, AudioManager.Singleton));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SaveOnDisk_IsLoadedAtStart_PlayerAndCards()
    {
        Boot();
        GM.Stronghold_LV = 4;
        GM.Player_P.SoulCount = 77;
        GM.Player_Language = 2;
        GM.T_01_NO = 3;
        GM.PlayerDataSave();
        GM.CardDataSave();

        Boot(Application.persistentDataPath);

        Assert.True(GM.SaveDataArimasu);
        Assert.Equal((4, 77, 3), (GM.Stronghold_LV, GM.Player_P.SoulCount, GM.T_01_NO));
        Assert.Equal("TW 2", TitleTexts[0]);
        var card = UI.UI_Top_Card[0].GetComponentInChildren<DragAndDropItem>(true);
        Assert.Equal(3, card.card_number);
        Assert.Equal("minion_3", card.GetComponent<UnityEngine.UI.Image>().sprite.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NewGame_BeforeTheStory_GoesToTheCutscene()
    {
        Boot();
        NewGame();

        Assert.Equal(Scenes.CutScenes, SceneManager.GetActiveScene().name);
        Assert.Equal(UIManager.G_Status.Cutscenes, UI.Game_Status);
        Assert.False(UI.UiObject[16].activeSelf || UI.ShowLoading);
        Assert.True(Object.FindObjectOfType<Language>().isActiveAndEnabled);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void NewGame_WithTheStorySeen_GoesToTheReadySpace_Readying()
    {
        Boot();
        GM.Skip_Story = true;
        GM.PlayerDataSave();
        Boot(Application.persistentDataPath);
        NewGame();

        Assert.Equal(Scenes.ReadySpace, SceneManager.GetActiveScene().name);
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        Assert.False(UI.transform.GetChild(0).gameObject.activeSelf || UI.UiObject[16].activeSelf);
        for (int i = 0; i < 8; i++) Assert.True(UI.UiObject[i].activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    // The start plays a stage from typed lines: a save with the Red world open, the title's new game, the stage list,
    // Red 1; the player steps back, summons the card in slot A with key 1 twice and fires the hand skill; the wave is
    // fought until the stage is won, saved and Red 2 opens. Each line's HUD line shows what play changed.
    [Fact]
    public void TheStartPlaysAStage_RunSummonFireAndWinTheWave()
    {
        Boot();
        (GM.Skip_Story, GM.Skip_Training, GM.World_Country[1], GM.DownCard[0]) = (true, true, true, true);
        GM.PlayerDataSave();
        string output = Start(Application.persistentDataPath, "wait 3\nclick NewGame\nwait 6\nclick UiObject_4\nclick World_Red\nclick 10_Red_01\nwait 6\n"
            + "hold LeftArrow 0.3\nAlpha1\nbutton X\nwait 2.5\nAlpha1\nwait 12\n");

        string After(string line) => Printed(output, line);
        Assert.Contains("ＭＰ：80/100 minions 1/20", After("Alpha1"));       // slot A's card: 20 MP, one minion
        Assert.Contains("in the stage 1 minions, 3 enemies", After("Alpha1"));
        Assert.Contains("ＭＰ：60/100", After("wait 2.5"));                  // the hand skill's 20 MP
        Assert.Contains("> wait 12\n  scene 10_Red_01, Game_Status Win", output);
        Assert.True(GameObject.FindWithTag("Player").transform.position.x < -1f);    // stepped back
        Assert.True(GM.Red_Clear[0] && UI.Red_Scene[1].activeSelf);
        Assert.DoesNotContain("Exception", output);
        Assert.Empty(Engine.Exceptions);
    }

    // After each line the start prints the texts on screen that changed or appeared: the title's at the start, the
    // story's message as it is read; not the developer panel's (held below the view), nor an unchanged text again.
    [Fact]
    public void TheStartPrintsTheTextsOnScreenThatChanged()
    {
        string output = Start(null, "wait 3\nclick NewGame\nwait 5\nclick CutScenes_Message\nwait 1\n");

        Assert.Contains("  NewGame_Text: US 2\n", Printed(output, "(start)"));
        Assert.Contains("  Text_Message: US 11\n", Printed(output, "wait 5"));
        Assert.Contains("  Text_Message: US 12\n", Printed(output, "wait 1"));
        Assert.Single(output.Split('\n'), "  Text_Program: US 10");
        Assert.DoesNotContain("UI_status:", output);
        Assert.Empty(Engine.Exceptions);
    }

    // A second argument names the first scene: the ending starts with the developer panel in view (job 30).
    [Fact]
    public void TheStartTakesTheFirstScene_TheEndingsDeveloperPanel()
    {
        string output = Start(null, "click GM_Add_EXP\nclick CutScenes_1\n", Scenes.Ending);

        Assert.Contains("scene 05_Ending", Printed(output, "(start)"));
        Assert.Equal(10000, GM.Player_P.player_EXP);
        Assert.Contains("scene CutScenes_Red", Printed(output, "click CutScenes_1"));
        Assert.Empty(Engine.Exceptions);
    }

    // Keys joined by + are pressed together: the options' music switch binding takes LeftAlt+R (job 4).
    [Fact]
    public void TheStartPressesAKeyCombination_ABindingTakesIt()
    {
        string output = Start(null, "click Option\nclick musicSwitchBtn\nLeftAlt+R\nwait 0.1\n");

        Assert.Contains("  Text: LeftAlt+R\n", Printed(output, "LeftAlt+R"));
        Assert.Equal(new[] { KeyCode.LeftAlt, KeyCode.R }, Object.FindObjectOfType<CustomKey>().musicSwitch.keyList);
        Assert.Empty(Engine.Exceptions);
    }
}
