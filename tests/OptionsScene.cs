using UnityEngine;

/// <summary>The title scene (example/Scenes.cs) started on a save folder.</summary>
public static class OptionsScene
{
    /// <summary>A fresh start on dataPath (a new empty folder when null): loads the title and runs its first frame.</summary>
    public static string BootTitle(string dataPath = null)
    {
        Scenes.ResetGame(dataPath);
        Engine.LoadScene(Scenes.Title);
        Engine.Frame();
        return Application.persistentDataPath;
    }

    /// <summary>The restart of the game on the same save folder.</summary>
    public static void Restart() => BootTitle(Application.persistentDataPath);

    public static GameObject Panel => UIManager.UI_instance.UiObject[10];
    public static AudioOutput Volume => Object.FindObjectOfType<AudioOutput>();
    public static CustomKey Keys => Panel.GetComponentInChildren<CustomKey>(true);
}
