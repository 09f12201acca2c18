using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The start: does the Unity player's part. It loads the first scene (the title, or the scene named by the second
// argument, e.g. 05_Ending for its developer mode), then runs frames from typed lines:
//   <KeyCode name>        the key pressed for one frame (e.g. Escape, M); names joined by + are pressed together
//                         (e.g. LeftAlt+R)
//   <button name>         an input button pressed for one frame (e.g. Start, Back); "button X" when it is also a key
//   click <object name>   a click on that active object (none reaches one off-screen)
//   wait <seconds>        frames for that long
//   set <object name> <value>   a slider dragged to that value, or a dropdown's option of that index picked
//   hold <key or button> <seconds>   the key (or input button) held down for that long; the arrow keys also move
//                         the Horizontal and Vertical axes, as Unity's default input settings bind them
// After each line it prints the new log lines, the active scene and UIManager's Game_Status, and in a stage what the
// HUD shows (HP, MP, minions, enemies over kills still needed, boss kills, combo) and the minions and enemies in
// it, then each text (UI Text or TMP text) active and on screen (as a click reaches it) that changed or appeared since
// the last line, as "name: text" with its line breaks shown as \n. It ends at the end of input or on Application.Quit.
// The save folder (persistentDataPath) is the first argument or the environment variable UNITY_PERSISTENT_DATA_PATH.
public static class Program
{
    const float Dt = 1f / 60f;
    static readonly System.Collections.Generic.Dictionary<KeyCode, (string axis, float value)> ArrowAxes = new System.Collections.Generic.Dictionary<KeyCode, (string, float)>
    {
        [KeyCode.RightArrow] = ("Horizontal", 1f), [KeyCode.LeftArrow] = ("Horizontal", -1f),
        [KeyCode.UpArrow] = ("Vertical", 1f), [KeyCode.DownArrow] = ("Vertical", -1f),
    };
    static float copyrightShown, flashShown;
    static System.Collections.Generic.Dictionary<UnityEngine.UI.Graphic, string> texts = new System.Collections.Generic.Dictionary<UnityEngine.UI.Graphic, string>();

    public static void Main(string[] args)
    {
        TextWriter output = Console.Out;
        Console.SetOut(TextWriter.Null);   // the log is printed below, after each line
        string data = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
        if (!string.IsNullOrEmpty(data))
        {
            Directory.CreateDirectory(data);
            Application.persistentDataPath = data;
        }
        Scenes.Register();
        Engine.LoadScene(args.Length > 1 ? args[1] : Scenes.Title);
        Step();
        int shown = Report(output, "(start)", 0);

        string line;
        while (!Application.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "wait" && words.Length == 2) Run(words[1]);
            else if (words[0] == "hold" && words.Length == 2 && words[1].Split(' ') is var held && held.Length == 2)
            {
                bool isKey = IsKey(held[0], out KeyCode key);
                if (isKey) Input.SetKey(key, true); else Input.SetButton(held[0], true);
                bool isArrow = isKey && ArrowAxes.ContainsKey(key);
                if (isArrow) Input.SetAxis(ArrowAxes[key].axis, ArrowAxes[key].value);
                Run(held[1]);
                if (isKey) Input.SetKey(key, false); else Input.SetButton(held[0], false);
                if (isArrow) Input.SetAxis(ArrowAxes[key].axis, 0f);
                Step();
            }
            else if (words[0] == "set" && words.Length == 2 && words[1].Split(' ') is var set && set.Length == 2)
            {
                GameObject target = GameObject.Find(set[0]);
                float value = float.Parse(set[1], System.Globalization.CultureInfo.InvariantCulture);
                if (target != null && target.GetComponent<UnityEngine.UI.Slider>() is var slider && slider != null) slider.value = value;
                else if (target != null && target.GetComponent<UnityEngine.UI.Dropdown>() is var dropdown && dropdown != null) dropdown.value = (int)value;
                else output.WriteLine("no active slider or dropdown named " + set[0]);
                Step();
            }
            else if (words[0] == "click" && words.Length == 2)
            {
                GameObject target = GameObject.Find(words[1]);
                if (target == null) output.WriteLine("no active object named " + words[1]);
                else PointerHost.Click(target);
                Step();
            }
            else
            {
                string name = words[0] == "button" && words.Length == 2 ? words[1] : line.Trim();
                string[] keys = name.Split('+');
                if (words[0] != "button" && Array.TrueForAll(keys, k => IsKey(k, out _)))
                    foreach (string k in keys) Input.TapKey(Enum.Parse<KeyCode>(k));
                else
                    Input.TapButton(name);
                Step();
            }
            shown = Report(output, line, shown);
        }
    }

    // A KeyCode's name (a leading digit is a button's name, not a key's number).
    static bool IsKey(string name, out KeyCode key) =>
        Enum.TryParse(name, out key) && Enum.IsDefined(typeof(KeyCode), key) && !char.IsDigit(name[0]);

    // Frames for the given seconds (typed), or until quit.
    static void Run(string seconds)
    {
        float s = float.Parse(seconds, System.Globalization.CultureInfo.InvariantCulture);
        for (float t = 0; t < s - 1e-5f && !Application.QuitRequested; t += Dt) Step();
    }

    // One frame. The copyright panel's animation reaches its END state after 2 s on screen, and the flash (Flash_FX) its
    // Void state (the screen covered) 1 s after its Flash_Slow trigger, as their clips would (in real time); hidden, the
    // flash is back in its first state, as an animator starts over.
    static void Step()
    {
        GameObject copyright = UIManager.UI_instance != null ? UIManager.UI_instance.Copyright : null;
        if (copyright != null && copyright.activeInHierarchy)
        {
            Animator clip = copyright.GetComponent<Animator>();
            copyrightShown += Dt;
            if (copyrightShown >= 2f && !clip.GetCurrentAnimatorStateInfo(0).IsName("END")) clip.Play("END");
        }
        else copyrightShown = 0;
        Animator flash = UIManager.UI_instance != null ? UIManager.UI_instance.GetComponent<Language_UI>().Flash_FX : null;
        if (flash != null && !flash.gameObject.activeInHierarchy) flash.Play("Idle");
        if (flash != null && flash.gameObject.activeInHierarchy && flash.GetBool("Flash_Slow"))
        {
            flashShown += Dt;
            if (flashShown >= 1f) { flash.ResetTrigger("Flash_Slow"); flash.Play("Void"); }
        }
        else flashShown = 0;
        Engine.Frame(Dt);
    }

    static int Report(TextWriter output, string line, int shown)
    {
        output.WriteLine("> " + line);
        for (; shown < Debug.Messages.Count; shown++) output.WriteLine("  " + Debug.Messages[shown]);
        string status = UIManager.UI_instance != null ? UIManager.UI_instance.Game_Status.ToString() : "-";
        output.WriteLine("  scene " + SceneManager.GetActiveScene().name + ", Game_Status " + status);
        UIManager ui = UIManager.UI_instance;
        if (ui != null && UnityEngine.Object.FindObjectOfType<Spawner_E>() != null)
            output.WriteLine("  HUD " + ui.HpText.text + " " + ui.MpText.text + " minions " + ui.M_total_Text.text + " enemies/left "
                + ui.E_total_Text.text + " boss " + ui.S_T_total_Text.text + " combo '" + ui.Combo_Text.text + "'; in the stage "
                + UnityEngine.Object.FindObjectsOfType<Minions>().Length + " minions, " + UnityEngine.Object.FindObjectsOfType<Enemy>().Length + " enemies");
        var shownTexts = new System.Collections.Generic.Dictionary<UnityEngine.UI.Graphic, string>();
        foreach (var graphic in UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Graphic>())
        {
            string text = graphic is UnityEngine.UI.Text t ? t.text : graphic is TMPro.TMP_Text tmp ? tmp.text : null;
            if (text == null || !graphic.isActiveAndEnabled || !PointerHost.OnScreen(graphic.gameObject)) continue;
            shownTexts[graphic] = text;
            if (!texts.TryGetValue(graphic, out string was) || was != text) output.WriteLine("  " + graphic.name + ": " + text.Replace("\n", "\\n"));
        }
        texts = shownTexts;
        return shown;
    }
}
