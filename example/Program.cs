using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The start: does the Unity player's part. It loads the first scene, then runs frames from typed lines:
//   <KeyCode name>        the key pressed for one frame (e.g. Escape, M)
//   <button name>         an input button pressed for one frame (e.g. Start, Back); "button X" when it is also a key
//   click <object name>   a click on that active object (none reaches one off-screen)
//   wait <seconds>        frames for that long
// After each line it prints the new log lines, the active scene and UIManager's Game_Status. It ends at the end of
// input or on Application.Quit. The save folder (persistentDataPath) is the first argument or the environment
// variable UNITY_PERSISTENT_DATA_PATH.
public static class Program
{
    const float Dt = 1f / 60f;
    static float copyrightShown, flashShown;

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
        Engine.LoadScene(Scenes.Title);
        Step();
        int shown = Report(output, "(start)", 0);

        string line;
        while (!Application.QuitRequested && (line = Console.In.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "wait" && words.Length == 2)
            {
                float seconds = float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture);
                for (float t = 0; t < seconds - 1e-5f && !Application.QuitRequested; t += Dt) Step();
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
                if (words[0] != "button" && !char.IsDigit(name[0]) && Enum.TryParse(name, out KeyCode key) && Enum.IsDefined(typeof(KeyCode), key))
                    Input.TapKey(key);
                else
                    Input.TapButton(name);
                Step();
            }
            shown = Report(output, line, shown);
        }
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
        return shown;
    }
}
