using UnityEngine;

/// <summary>
/// The title scene (example/Scenes.cs) started on a save folder, plus the option-panel parts it does not hold.
/// </summary>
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
}
