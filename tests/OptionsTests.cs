/*
 * Tests the title's option panel. Each test boots the title scene on a fresh save folder through
 * OptionsScene.BootTitle, then drives the panel's dropdowns, sliders and buttons. It checks the
 * resulting engine state (screen, quality level, mixer, title text) and, where it matters, the
 * decrypted player file. The restart test reboots on the same folder with OptionsScene.Restart, so
 * the values seen afterwards can only have come back from disk.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Job 3: the option panel (EveryButton, AudioOutput) on the title.
public class OptionsTests
{
    /// <summary>
    /// These helpers are expression-bodied, so each access looks the component up again; after a
    /// restart they reach the new boot's instances, not those of the previous one.
    /// </summary>
    static GameManager GM => GameManager.instance;
    static EveryButton Every => UIManager.UI_instance.GetComponent<EveryButton>();
    static Language_UI Lang => UIManager.UI_instance.GetComponent<Language_UI>();
    static AudioOutput Volume => OptionsScene.Volume;

    /// <summary>
    /// Decrypts player_data.txt from the current save folder with GM.DecryptString and parses it
    /// into PlayerData. Reading it after an action shows what reached disk, not what sits in
    /// memory.
    /// </summary>
    static PlayerData SavedPlayer() =>
        JsonUtility.FromJson<PlayerData>(GM.DecryptString(File.ReadAllText(Path.Combine(Application.persistentDataPath, "player_data.txt")), "SAVE_ENCRYPTION_KEY"));

    /// <summary>
    /// The bool that GetFloat returns is not checked; only the out value is used.
    /// </summary>
    static float Mixer(string name) { Volume.audioMixer.GetFloat(name, out float v); return v; }

    [Fact]
    public void OptionsChosenAreAppliedSavedAndBackAfterRestart()
    {
        OptionsScene.BootTitle();
        PointerHost.Click(Scenes.Named("Option"));
        Engine.Frame();
        Assert.Equal(UIManager.G_Status.Option, UIManager.UI_instance.Game_Status);
        Assert.True(OptionsScene.Panel.activeInHierarchy);

        // Resolution index 1 and quality index 2 are expected below as 1600x900 and quality level
        // 2.
        Every.dropdown_R.value = 1;
        Every.dropdown_Q.value = 2;
        Volume.Slider_BGM.value = -20;
        // The TW language button is clicked last, after the dropdowns and the slider are set; the
        // title text then reads "TW 2".
        PointerHost.Click(Scenes.Named("TW"));
        Engine.Frame();
        Assert.Equal((1600, 900, 2), (Screen.width, Screen.height, QualitySettings.GetQualityLevel()));
        Assert.Equal(-20, Mixer("MusicVolume"));
        Assert.Equal("TW 2", Lang._01_Title[0].text);

        OptionsScene.Restart();
        Assert.Equal((1600, 900, 2), (Screen.width, Screen.height, QualitySettings.GetQualityLevel()));
        Assert.Equal(-20, Mixer("MusicVolume"));
        // The slider itself is restored at boot, not only the mixer value behind it.
        Assert.Equal(-20, Volume.Slider_BGM.value);
        Assert.Equal("TW 2", Lang._01_Title[0].text);
        Assert.Empty(Engine.Exceptions);
    }

    // Each preset index sets its screen mode and quality level, and both indices are saved.
    [Theory]
    [InlineData(0, 1280, 720, FullScreenMode.Windowed, 30)]
    [InlineData(1, 1600, 900, FullScreenMode.Windowed, 30)]
    [InlineData(2, 1920, 1080, FullScreenMode.Windowed, 60)]
    [InlineData(3, 1920, 1080, FullScreenMode.MaximizedWindow, 60)]
    [InlineData(4, 1920, 1080, FullScreenMode.FullScreenWindow, 60)]
    [InlineData(5, 1920, 1080, FullScreenMode.ExclusiveFullScreen, 144)]
    public void PresetIndexAppliesItsResolutionAndQuality(int index, int width, int height, FullScreenMode mode, int hz)
    {
        OptionsScene.BootTitle();
        // Both starting states differ from every expected row (800x600 at 30 Hz, and level 1 or 0
        // opposite to index 0), so an assertion passes only if the setters changed them.
        Screen.SetResolution(800, 600, FullScreenMode.ExclusiveFullScreen, 30);
        QualitySettings.SetQualityLevel(index == 0 ? 1 : 0);
        Every.Set_Resolution(index);
        Every.Set_Quality(index);
        // Row 5, for example, must give 1920x1080 exclusive full screen at 144 Hz.
        Assert.Equal((width, height, mode, hz), (Screen.width, Screen.height, Screen.fullScreenMode, Screen.currentResolution.refreshRate));
        Assert.Equal(index, QualitySettings.GetQualityLevel());
        Assert.Equal((index, index), (SavedPlayer().Game_Resolution, SavedPlayer().Game_Quality));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void QualityListIsTheEnginesLevels()
    {
        OptionsScene.BootTitle();
        // Option texts match QualitySettings.names in order, so a dropdown index is the quality
        // level itself, as the preset test relies on.
        Assert.Equal(QualitySettings.names, Every.dropdown_Q.options.ConvertAll(o => o.text).ToArray());
    }

    // The sliders always set the mixer; only on the option screen do they change the values saved (and SE plays its check sound).
    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void VolumesSetTheMixerAndOnlyInOptionTheSave(bool inOption)
    {
        OptionsScene.BootTitle();
        // Without the click the title stays on its menu. The sliders still move the mixer, but the
        // GameManager volumes keep the fresh boot's 0.
        if (inOption) PointerHost.Click(Scenes.Named("Option"));
        Engine.Frame();
        Volume.Slider_Sound.value = -10;
        Volume.Slider_BGM.value = -20;
        Volume.Slider_SE.value = -30;
        Assert.Equal((-10f, -20f, -30f), (Mixer("MasterVolume"), Mixer("MusicVolume"), Mixer("SoundEffectVolume")));
        var saved = inOption ? (-10f, -20f, -30f) : (0f, 0f, 0f);
        Assert.Equal(saved, (GM.Game_Sound_volume, GM.Game_BGM_volume, GM.Game_SE_volume));
        var channel0 = AudioManager.Singleton._AudioSourceList[0]._AudioSource;
        // The check sound is looked for on AudioManager's first channel, and it must both be
        // playing and carry that clip.
        Assert.Equal(inOption, channel0.isPlaying && channel0.clip.name == "se_Button_6");
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData("US", 1, "US 2")]
    [InlineData("TW", 2, "TW 2")]
    [InlineData("JP", 3, "JP 2")]
    public void LanguageSwitchesTheTextsAndIsSaved(string language, int code, string newGameText)
    {
        OptionsScene.BootTitle();
        // Clearing the text first makes the assertion see a rewrite by the language method, not
        // text left over from boot.
        Lang._01_Title[0].text = "";
        // Finds the public method by name, e.g. "Language_JP". A missing name makes GetMethod
        // return null, and Invoke then throws.
        typeof(EveryButton).GetMethod("Language_" + language).Invoke(Every, null);
        Assert.Equal(newGameText, Lang._01_Title[0].text);
        Assert.Equal(language, Lang.MyLanguage.ToString());
        Assert.Equal(code, SavedPlayer().Player_Language);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DeleteSaveRemovesBothFilesAndTheNextStartIsNew()
    {
        string dir = OptionsScene.BootTitle();
        // A true Skip_Story is written to disk first, so the later restart can show the file is
        // really gone.
        GM.Skip_Story = true;
        GM.PlayerDataSave();
        PointerHost.Click(Scenes.Named("Option"));
        Engine.Frame();
        PointerHost.Click(Scenes.Named("Delete"));
        PointerHost.Click(Scenes.Named("Delete_Yes"));
        Assert.False(File.Exists(Path.Combine(dir, "player_data.txt")));
        Assert.False(File.Exists(Path.Combine(dir, "card_data.txt")));
        Assert.True(GM.Skip_Story);   // what is in memory stays

        OptionsScene.Restart();
        // Both flags false after the restart show that the boot found no player file and started
        // as new.
        Assert.False(GM.SaveDataArimasu);
        Assert.False(GM.Skip_Story);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void QuitEndsTheRun()
    {
        OptionsScene.BootTitle();
        PointerHost.Click(Scenes.Named("Quit"));
        Assert.True(Application.QuitRequested);
    }
}
