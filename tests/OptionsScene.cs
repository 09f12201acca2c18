using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// The title scene (example/Scenes.cs) started on a save folder, with the option panel's controls that
/// Scenes does not hold: the volume sliders (AudioOutput) and the key bindings (CustomKey).
/// </summary>
public static class OptionsScene
{
    public static readonly string[] Bindings = { "jumpBtn", "getDownBtn", "leftHeadBtn", "rightHeadBtn", "musicSwitchBtn" };

    /// <summary>A fresh start on dataPath (a new empty folder when null): loads the title and runs its first frame.</summary>
    public static string BootTitle(string dataPath = null)
    {
        Scenes.ResetGame(dataPath);
        // CustomButton's statics outlive a scene, as they do in Unity, but not a restart of the game.
        var list = (List<CustomButton>)typeof(CustomButton).GetField("buttonList", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        list.Clear();
        CustomButton.tempList.Clear();
        CustomButton.currentButton = null;
        CustomButton.isWaitingForKey = false;
        Engine.LoadScene(Scenes.Title);
        Engine.Build(OptionControls);   // placed in the scene: awake now, started with it
        Engine.Frame();
        return Application.persistentDataPath;
    }

    /// <summary>The restart of the game on the same save folder.</summary>
    public static void Restart() => BootTitle(Application.persistentDataPath);

    public static GameObject Panel => UIManager.UI_instance.UiObject[10];
    public static AudioOutput Volume => Object.FindObjectOfType<AudioOutput>();
    public static CustomKey Keys => Panel.GetComponentInChildren<CustomKey>(true);

    static void OptionControls()
    {
        // The volume control stays active (its Start applies the saved volumes); its sliders are on the panel.
        var volume = new GameObject("Volume").AddComponent<AudioOutput>();
        volume.audioMixer = new AudioMixer();
        volume.Slider_Sound = Slider("Slider_Sound", volume.SetMasterVolume);
        volume.Slider_BGM = Slider("Slider_BGM", volume.SetMusicVolume);
        volume.Slider_SE = Slider("Slider_SE", volume.SetSoundEffectVolume);

        var keys = Child("KeyBinding", Panel.transform).AddComponent<CustomKey>();
        keys.resetBtn = Button("resetBtn", keys.transform);
        foreach (string name in Bindings) typeof(CustomKey).GetField(name).SetValue(keys, Button(name, keys.transform));
    }

    // A volume slider in decibels, at full volume until moved.
    static Slider Slider(string name, UnityEngine.Events.UnityAction<float> onChange)
    {
        var slider = Child(name, Panel.transform).AddComponent<Slider>();
        slider.minValue = -80;
        slider.maxValue = 0;
        slider.onValueChanged.AddListener(onChange);
        return slider;
    }

    // A button with its label in a child named Text.
    static Button Button(string name, Transform parent)
    {
        var button = Child(name, parent).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        Child("Text", button.transform).AddComponent<Text>();
        return button;
    }

    static GameObject Child(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }
}
