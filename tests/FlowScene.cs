using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The game started at its title (example/Scenes.cs), and the player's moves between its scenes: shared by the
/// flow, cutscene, dialogue, pause and audio tests.
/// </summary>
public static class FlowScene
{
    public const float Dt = 0.05f;
    public static GameManager GM => GameManager.instance;
    public static UIManager UI => UIManager.UI_instance;
    public static Language_UI LangUI => UI.GetComponent<Language_UI>();
    public static Game_Scenes Flow => UI.GetComponent<Game_Scenes>();
    public static string Active => SceneManager.GetActiveScene().name;

    /// <summary>A fresh game on a new save folder, booted at the given first scene; runs its first frame.</summary>
    public static void Boot(string first = Scenes.Title)
    {
        Scenes.ResetGame();
        Engine.LoadScene(first);
        Engine.Frame(Dt);
    }

    /// <summary>The cage menu the ready space holds on the kept UIManager (its button's Princess_Zone), after a frame.</summary>
    public static Princess_Zone Cages()
    {
        Engine.Frame(Dt);
        return UI.GetComponentInChildren<Princess_Zone>(true);
    }

    /// <summary>Runs frames until done holds (or the time is up); says whether it holds.</summary>
    public static bool RunUntil(Func<bool> done, float seconds = 30f)
    {
        for (float t = 0; t < seconds && !done(); t += Dt) Engine.Frame(Dt);
        return done();
    }

    /// <summary>Runs frames until a scene change started now has faded back in and the next click is taken.</summary>
    public static bool Settle(float seconds = 30f)
    {
        Engine.Frame(Dt);
        bool done = RunUntil(() => !UI.ShowLoading && !UI.UiObject[16].activeSelf, seconds);
        Engine.Frame(Dt);
        return done;
    }

    /// <summary>The title's new-game button, up to the next scene faded in.</summary>
    public static void NewGame()
    {
        PointerHost.Click(GameObject.Find("NewGame"));
        Settle();
    }

    /// <summary>A fresh game whose story was seen, with the progress given, started into the ready space.</summary>
    public static void ReadySpace(Action<GameManager> progress = null)
    {
        Boot();
        GM.Skip_Story = true;
        progress?.Invoke(GM);
        NewGame();
    }

    /// <summary>From the ready space: the stage-select tab, the world's button, then the stage's button, up to play.</summary>
    public static void EnterStage(int world, int stage)
    {
        PointerHost.Click(UI.UiObject[4]);
        Engine.Frame(Dt);
        PointerHost.Click(UI.WorldCountry[world]);
        Engine.Frame(Dt);
        PointerHost.Click(StageButton(world, stage));
        Settle();
    }

    public static GameObject StageButton(int world, int stage)
    {
        var holder = world == 0 ? UI.Stronghold_Scene[1]
            : ((GameObject[])typeof(UIManager).GetField(Scenes.Worlds[world] + "_Scene").GetValue(UI))[stage - 1];
        return holder.GetComponentInChildren<Button>(true).gameObject;
    }

    /// <summary>
    /// Reads a dialogue to its end as a player would: presses the window once a line has stood a quarter second
    /// with its next arrow shown, or two seconds without it, until done holds. Returns the lines that stood, in order.
    /// </summary>
    public static string[] ClickThrough(GameObject window, Image arrow, Func<string> line, Func<bool> done, float seconds = 90f)
    {
        var shown = new System.Collections.Generic.List<string>();
        string last = null;
        float still = 0;
        for (float t = 0; t < seconds && !done(); t += Dt)
        {
            Engine.Frame(Dt);
            if (line() != last) { last = line(); still = 0; continue; }
            still += Dt;
            if (still >= 0.25f && (shown.Count == 0 || shown[shown.Count - 1] != last) && last != "") shown.Add(last);
            if (window.activeInHierarchy && (arrow.enabled ? still >= 0.25f : still >= 2f))
            {
                PointerHost.Click(window);
                still = -10f;   // one press per line, unless it stands ten seconds more
            }
        }
        return shown.ToArray();
    }

    /// <summary>Reads the open Language_UI dialogue (tutorials, events, cages) to its end; see ClickThrough.</summary>
    public static string[] ReadDialog(Func<bool> done, float seconds = 90f) =>
        ClickThrough(UI.GetComponent<UI_focus>().focus_CutScenes.gameObject, LangUI.ImageNext, () => LangUI.Text_Message.text, done, seconds);

    /// <summary>The player data as last saved in player_data.txt.</summary>
    public static PlayerData Saved() =>
        JsonUtility.FromJson<PlayerData>(GM.DecryptString(File.ReadAllText(Path.Combine(Application.persistentDataPath, "player_data.txt")), "SAVE_ENCRYPTION_KEY"));
}
