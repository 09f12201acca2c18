using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static FlowScene;

// Job 8: pause and resume (UIManager); job 9: music and sound (UI_music, AudioManager, UI_OnBtnEnter).
public class AudioPauseTests
{
    static AudioSource Music => UI.stage_music.GetComponent<AudioSource>();
    static AudioSource Channel(int i) => AudioManager.Singleton._AudioSourceList[i]._AudioSource;

    [Fact]
    public void Pause_EscapeStopsTimeAndShowsThePanel_StartResumes()
    {
        ReadySpace(gm => { gm.World_Country[1] = gm.Skip_Red[1] = true; });
        EnterStage(1, 1);
        GM.Stage_Target = 99;
        UI.Cage_room_Open[0] = 100;
        RunUntil(() => false, 1f);
        float stageTime = UI.Stage_time_f, countdown = UI.Cage_room_Open[0];

        Input.TapKey(KeyCode.Escape);
        Engine.Frame(Dt);
        Assert.Equal(UIManager.G_Status.Pausing, UI.Game_Status);
        Assert.True(UI.GamePaused && UI.UiObject[14].activeSelf);
        Assert.False(Music.isPlaying);
        RunUntil(() => false, 2f);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UI.Stage_time_f - stageTime < 0.1f);      // the stage clock and the cage countdowns stand
        Assert.True(countdown - UI.Cage_room_Open[0] <= 1f);

        Input.TapButton("Start");
        Engine.Frame(Dt);
        Assert.Equal(UIManager.G_Status.Playing, UI.Game_Status);
        Assert.False(UI.GamePaused || UI.UiObject[14].activeSelf);
        Assert.True(Music.isPlaying);
        Engine.Frame(Dt);
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(Engine.Exceptions);
    }

    // Outside play Escape pauses nothing; with a pad, pausing puts the focus on the pause panel's button and
    // resuming on the first lower card.
    [Fact]
    public void Pause_OnlyInPlay_PadFocusFollows()
    {
        ReadySpace(gm => gm.World_Country[1] = true);
        Input.TapKey(KeyCode.Escape);
        Engine.Frame(Dt);
        Assert.Equal(UIManager.G_Status.Readying, UI.Game_Status);
        Assert.False(UI.GamePaused || UI.UiObject[14].activeSelf);

        EnterStage(1, 1);
        Input.JoystickNames = new[] { "pad" };
        Input.TapButton("A");                           // the pad takes over
        Engine.Frame(Dt);
        var focus = UI.GetComponent<UI_focus>();
        Input.TapButton("Start");
        Engine.Frame(Dt);
        Assert.Equal(focus.Pause_ComeBack.gameObject, EventSystem.current.currentSelectedGameObject);
        Input.TapButton("Start");
        Engine.Frame(Dt);
        Assert.Equal(focus.focus_Dcard[0].gameObject, EventSystem.current.currentSelectedGameObject);
        Assert.Empty(Engine.Exceptions);
    }

    // Job 9. The title's music waits for the opening logo, then fades in; leaving fades it out before the scene
    // changes. The ready space stays silent until the card lessons are done; a stage plays its world's music
    // looped, fading in, with the stage's sound channels live only while playing.
    [Fact]
    public void Music_ByScene_FadesInAndOut_StageChannelsLiveOnlyInPlay()
    {
        Boot();
        UI.stage_music.GetComponent<UI_music>().BGM_title = AudioClip.Create("BGM_title", 44100 * 60, 2, 44100, false);
        Engine.Frame(Dt);
        Assert.False(Music.isPlaying);                  // held while the logo shows
        UI.Copyright.GetComponent<Animator>().Play("END");   // the logo's clip ends
        Engine.Frame(Dt);
        Assert.True(RunUntil(() => Music.isPlaying, 1f));
        Assert.Equal("BGM_title", Music.clip.name);
        float start = Music.volume;
        Engine.Frame(Dt);
        Assert.True(Music.volume > start);
        Assert.True(RunUntil(() => Music.volume == 127 / 255f, 8f));

        GM.Skip_Story = true;
        GM.World_Country[1] = true;
        PointerHost.Click(GameObject.Find("NewGame"));
        Assert.Equal("se_Button_1", Channel(0).clip.name);
        Assert.True(Channel(0).isPlaying);
        float loud = Music.volume;
        Engine.Frame(Dt);
        Engine.Frame(Dt);
        Assert.True(Music.volume < loud);
        Assert.True(RunUntil(() => !Music.isPlaying));
        Assert.Equal(Scenes.Title, Active);
        Settle();
        Assert.Equal(Scenes.ReadySpace, Active);
        Assert.False(Music.isPlaying);

        EnterStage(1, 1);
        Assert.True(Music.isPlaying && Music.loop);
        Assert.Equal("BGM_Red_0", Music.clip.name);
        Assert.True(Enumerable.Range(25, 12).All(i => !Channel(i).mute));
        Assert.True(RunUntil(() => Music.volume == 127 / 255f, 8f));
        Flow.GoToReadyingScene();
        Settle();
        Assert.True(Enumerable.Range(25, 12).All(i => Channel(i).mute));
        Assert.Empty(Engine.Exceptions);
    }

    // Each world's stages play its first track, its seventh (once its intro was seen) the second; the training
    // stage the stronghold's.
    [Theory]
    [InlineData(0, 1, "BGM_Stronghold_0")]
    [InlineData(1, 7, "BGM_Red_1")]
    [InlineData(2, 1, "BGM_Orange_0")]
    [InlineData(3, 7, "BGM_Yellow_1")]
    [InlineData(4, 1, "BGM_Green_0")]
    [InlineData(5, 7, "BGM_Blue_1")]
    [InlineData(6, 1, "BGM_Indigo_0")]
    [InlineData(7, 7, "BGM_Violet_1")]
    public void Music_ByWorldAndStage(int world, int stage, string clip)
    {
        ReadySpace(gm =>
        {
            gm.Skip_Training = true;
            gm.World_Country[world] = true;
            if (world > 0)
            {
                typeof(GameManager).GetField(Scenes.Worlds[world] + "_max").SetValue(gm, 6);
                ((bool[])typeof(GameManager).GetField("Skip_" + Scenes.Worlds[world]).GetValue(gm))[0] = true;
            }
        });
        EnterStage(world, stage);
        Assert.Equal(Scenes.StageName(world, stage), Active);
        Assert.Equal(clip, Music.clip.name);
        Assert.True(Music.isPlaying && Music.loop);
        Assert.Empty(Engine.Exceptions);
    }

    // The camera left on its stage view (Keypad 9) in an earlier stage: a seventh stage's boss track waits, silent,
    // for the camera to come back to the player (Keypad 7), then fades in.
    [Fact]
    public void Music_Stage7_WaitsForTheCamera_ThenFadesIn()
    {
        ReadySpace(gm => { gm.World_Country[1] = gm.World_Country[2] = true; gm.Red_max = 6; gm.Skip_Red[0] = true; });
        EnterStage(2, 1);
        Input.TapKey(KeyCode.Keypad9);
        Engine.Frame(Dt);
        Flow.GoToReadyingScene();
        Settle();
        EnterStage(1, 7);
        Assert.True(Music.volume < 0.05f);
        Input.TapKey(KeyCode.Keypad7);
        Assert.True(RunUntil(() => Music.volume == 127 / 255f, 8f));
        Assert.True(Music.clip.name == "BGM_Red_1" && Music.isPlaying && Music.loop);
        Assert.Empty(Engine.Exceptions);
    }

    // Sounds played by the stage go out on their channel at most once per channel interval (none in the first
    // tenth of a second), at a random pitch where the channel asks for one.
    [Fact]
    public void Sounds_OnTheirChannel_ThrottledPerChannel()
    {
        Boot();
        var audio = AudioManager.Singleton;
        var hit = AudioClip.Create("hit", 4410, 1, 44100, false);
        var other = AudioClip.Create("other", 4410, 1, 44100, false);
        audio.LocalPlayAudio(hit, 3);
        Assert.Null(Channel(3).clip);                   // the game has only just started
        Engine.Run(0.15f, Dt);
        audio._AudioSourceList[3]._IsRandomPitch = true;
        audio.LocalPlayAudio(hit, 3);
        Assert.Equal(hit, Channel(3).clip);
        Assert.True(Channel(3).isPlaying);
        Assert.InRange(Channel(3).pitch, 0.8f, 1.2f);
        Assert.NotEqual(1f, Channel(3).pitch);
        audio.LocalPlayAudio(other, 3);
        audio.LocalPlayAudio(other, 4);
        Assert.Equal(hit, Channel(3).clip);             // within the channel's 0.1 s
        Assert.Equal(other, Channel(4).clip);           // another channel is free
        Engine.Run(0.15f, Dt);
        audio.LocalPlayAudio(other, 3);
        Assert.Equal(other, Channel(3).clip);
        Assert.Empty(Engine.Exceptions);
    }

    // Pointing at a menu button plays its sound and starts its highlight; leaving lets a looping highlight end.
    [Fact]
    public void ButtonHover_PlaysItsSound_AndHighlights()
    {
        ReadySpace();
        UI_OnBtnEnter hover = null, animated = null;
        Engine.Build(() =>
        {
            hover = new GameObject("Hover").AddComponent<UI_OnBtnEnter>();
            hover.gameObject.AddComponent<Animator>();
            animated = new GameObject("Animated").AddComponent<UI_OnBtnEnter>();
            animated.gameObject.AddComponent<Animation>().clip = new AnimationClip();
        });
        hover.Enter_se_name = animated.Enter_se_name = "se_Click";
        PointerHost.Enter(hover.gameObject);
        Assert.Equal("se_Click", Channel(0).clip.name);
        Assert.True(hover.GetComponent<Animator>().GetBool("Highlighted"));
        PointerHost.Exit(hover.gameObject);
        Assert.True(hover.GetComponent<Animator>().GetBool("Normal"));

        var clip = animated.GetComponent<Animation>();
        PointerHost.Enter(animated.gameObject);
        Assert.True(clip.isPlaying && clip.wrapMode == WrapMode.Loop);
        PointerHost.Exit(animated.gameObject);
        Assert.Equal(WrapMode.Once, clip.wrapMode);
        Assert.Empty(Engine.Exceptions);
    }
}
