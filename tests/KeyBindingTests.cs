using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Job 4: key rebinding (CustomKey, CustomButton) on the option panel.
public class KeyBindingTests
{
    static CustomKey Keys => OptionsScene.Keys;

    static void OpenOptions()
    {
        PointerHost.Click(Scenes.Named("Option"));
        Engine.Frame();
    }

    // Holds the keys down one per frame, then lets go of them (the last one first).
    static void Press(params KeyCode[] keys)
    {
        // Keys go down one per frame, so the binding records them in press order.
        foreach (var k in keys) { Input.SetKey(k, true); Engine.Frame(); }
        for (int i = keys.Length - 1; i >= 0; i--) { Input.SetKey(keys[i], false); Engine.Frame(); }
    }

    static string Label(CustomButton b) => b.buttonText.text;

    [Fact]
    public void ClickedBindingTakesTheCombinationShowsItAndKeepsItAfterRestart()
    {
        OptionsScene.BootTitle();
        OpenOptions();
        Assert.Equal("Space", Label(Keys.jump));
        PointerHost.Click(Keys.jumpBtn.gameObject);
        // While waiting for keys, the label is empty.
        Assert.Equal("", Label(Keys.jump));
        Assert.True(CustomButton.isWaitingForKey);

        // A held key shows in the label at once. The binding completes only when every key is
        // released.
        Input.SetKey(KeyCode.LeftControl, true);
        Engine.Frame();
        Assert.Equal("LeftControl", Label(Keys.jump));
        Press(KeyCode.J);
        Input.SetKey(KeyCode.LeftControl, false);
        Engine.Frame();
        Assert.Equal("LeftControl+J", Label(Keys.jump));
        Assert.False(CustomButton.isWaitingForKey);
        // The saved key count tells the binding how many keys to reload.
        Assert.Equal(2, PlayerPrefs.GetInt("JumpkeyCount"));

        OptionsScene.Restart();
        Assert.Equal("LeftControl+J", Label(Keys.jump));
        Assert.Equal(new[] { KeyCode.LeftControl, KeyCode.J }, Keys.jump.keyList);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ResetBringsBackEveryDefault()
    {
        OptionsScene.BootTitle();
        OpenOptions();
        PointerHost.Click(Keys.leftHeadBtn.gameObject);
        Press(KeyCode.Z);
        PointerHost.Click(Keys.resetBtn.gameObject);
        Assert.Equal(new[] { "Space", "LeftShift", "Q", "E", "LeftShift+M" },
            new[] { Keys.jump, Keys.getDown, Keys.leftHead, Keys.rightHead, Keys.musicSwitch }.Select(Label));

        OptionsScene.Restart();
        Assert.Equal("Q", Label(Keys.leftHead));
        Assert.Empty(Engine.Exceptions);
    }

    // The same keys in any order count as taken: the other binding is emptied, in memory only, so a
    // restart brings its saved keys back beside the new binding.
    [Fact]
    public void KeysTakenFromAnotherBindingLeaveItEmptyUntilRestart()
    {
        OptionsScene.BootTitle();
        OpenOptions();
        PointerHost.Click(Keys.jumpBtn.gameObject);
        // M then LeftShift is the same set as the music switch's LeftShift+M, so it counts as
        // taken. The label keeps the new press order.
        Press(KeyCode.M, KeyCode.LeftShift);
        Assert.Equal("M+LeftShift", Label(Keys.jump));
        Assert.Equal("", Label(Keys.musicSwitch));
        Assert.Empty(Keys.musicSwitch.keyList);

        OptionsScene.Restart();
        Assert.Equal("LeftShift+M", Label(Keys.musicSwitch));
        Assert.Equal("M+LeftShift", Label(Keys.jump));
    }

    [Fact]
    public void ClickingAnotherBindingWhileWaitingRestoresTheFirstLabel()
    {
        OptionsScene.BootTitle();
        OpenOptions();
        PointerHost.Click(Keys.jumpBtn.gameObject);
        // A second click cancels the first wait, restores the first label and waits for the new
        // binding.
        PointerHost.Click(Keys.rightHeadBtn.gameObject);
        Assert.Equal("Space", Label(Keys.jump));
        Press(KeyCode.R);
        Assert.Equal(("Space", "R"), (Label(Keys.jump), Label(Keys.rightHead)));
    }
}
