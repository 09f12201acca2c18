/*
 * Tests of the stage HUD and camera. Each test builds a fight scene with StageFight.Build, sets
 * player stats, buffs or positions on the GameManager and scene objects, then advances time with
 * Frame or Run and checks bar fills, texts, floating numbers and camera positions. Several also
 * assert that Engine.Exceptions stayed empty, so a hidden error thrown during a frame fails the
 * test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 19 (HUD: bars, regeneration, floating numbers, combo) and 20 (camera), on the stage scene.
public class HudCameraTests
{
    [Fact]
    public void Job19_BarsShowAndRegenerate_NumbersFloatAndHitsCount()
    {
        var s = StageFight.Build(true);
        s.GM.HpSecPlus = 2f;
        s.GM.MpSecPlus = 5f;
        s.GM.Player_P.player_HpNow = 50f;
        s.GM.Player_P.player_MpNow = 40f;
        s.Frame();
        Assert.Equal(0.5f, s.HpBar.Hp_now.fillAmount, 3);
        Assert.Equal(0.4f, s.MpBar.Mp_now.fillAmount, 3);
        Assert.Equal("ＨＰ：50/100", s.UI.HpText.text);
        // Run goes slightly past one second so exactly one second of regeneration has counted: HP
        // 50 + 2 = 52 and MP 40 + 5 = 45.
        s.Run(1.05f);
        Assert.Equal("ＨＰ：52/100", s.UI.HpText.text);
        Assert.Equal("ＭＰ：45/100", s.UI.MpText.text);

        s.Enemy.hurt_Obj.HUD_damage(24.4f);
        s.UI.addCombo();
        s.UI.Combo_Time();
        s.Frame();
        Text number = s.Enemy.hurt_Obj.GetComponentInChildren<Text>();
        // The 24.4 damage is shown as the whole number -24.
        Assert.Equal("-24", number.text);
        Assert.Equal("1 Hit!", s.UI.Combo_Text.text);
        float y = number.transform.position.y;
        s.Run(0.5f);
        Assert.True(number.transform.position.y > y);                 // rises
        Assert.InRange(number.color.a, 0f, 0.6f);                      // and fades
        s.Run(1.5f);
        // Unity's overloaded equality makes a destroyed Text compare equal to null, so this checks
        // that the number's object was removed.
        Assert.True(number == null);                                   // gone after 1.8 s
        Assert.Equal("", s.UI.Combo_Text.text);                        // the combo ran out
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void RegenerationStopsAtTheCapThatCountsTheBuffs()
    {
        var s = StageFight.Build(true);
        s.GM.HpSecPlus = 2f;
        // The regeneration rate is 2 + 3 = 5 per second, and the cap is 100 + 10 = 110.
        s.GM.HpSecPlus_D_1 = 3f;                                        // a card's regeneration, summed by GameManager
        s.GM.HpMax_D_2 = 10f;                                           // a card's max HP
        s.GM.Player_P.player_HpNow = 100f;
        s.Frame();
        Assert.True(s.HpBar.run_hp);
        // One second takes HP from 100 to 105, and the bar fills to 105/110 of its length.
        s.Run(1.05f);
        Assert.Equal(105f, s.GM.Player_P.player_HpNow, 3);
        Assert.Equal(105f / 110f, s.HpBar.Hp_now.fillAmount, 3);
        // The next second brings HP to 110, where it stops and run_hp turns false; the third
        // second leaves it there.
        s.Run(1f);
        Assert.Equal(110f, s.GM.Player_P.player_HpNow, 3);              // 110 reached, not passed
        Assert.False(s.HpBar.run_hp);
        s.Run(1f);
        Assert.Equal(110f, s.GM.Player_P.player_HpNow, 3);
    }

    [Theory]
    [InlineData("HUD_heal", 0f, 0f, 0f)]
    [InlineData("HUD_mana", 0.1f, 0.55f, 0.9f)]
    [InlineData("HUD_HealMana", 0.5f, 0f, 0.6f)]
    public void HealNumbersTakeTheirColourAndFade(string show, float r, float g, float b)
    {
        var s = StageFight.Build(true);
        s.Frame();
        // Reflection calls the heal_Canvas method named by the theory row, so one body covers all
        // three colours; 12.4 is shown as +12.
        typeof(heal_Canvas).GetMethod(show).Invoke(s.PlayerHeal, new object[] { 12.4f });
        s.Run(0.5f);
        Text number = s.PlayerHeal.GetComponentInChildren<Text>();
        Assert.Equal("+12", number.text);
        Assert.Equal((r, g, b), (number.color.r, number.color.g, number.color.b));
        // Half a second in, the number has faded to about half alpha.
        Assert.InRange(number.color.a, 0.45f, 0.55f);
        Assert.True(number.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled);
    }

    [Fact]
    public void AilmentNumbersShrinkWhileHitNumbersKeepTheirSize()
    {
        var s = StageFight.Build(true);
        s.Frame();
        s.PlayerHurt.HUD_damage(5f);
        s.PlayerHurt.HUD_Burning(5f);
        s.Frame(10);
        Text[] numbers = s.PlayerHurt.GetComponentsInChildren<Text>();
        // The hit number keeps size 14 while the burning number has shrunk to 4 after ten frames.
        Assert.Equal(new[] { 14, 4 }, numbers.Select(t => t.fontSize));
    }

    [Fact]
    public void Job20_CameraFollowsItsTargetWithinBoundsAndShakes()
    {
        var s = StageFight.Build(true);
        s.Frame();
        s.Player.transform.position = new Vector3(10f, 2f, 0f);
        s.Frame(20);
        Assert.Equal(10f, s.Camera.transform.position.x, 2);
        Assert.Equal(2f, s.Camera.transform.position.y, 2);
        Assert.Equal(-50f, s.Camera.transform.position.z);

        s.Player.transform.position = new Vector3(100f, -40f, 0f);
        s.Frame(20);
        // A player at (100, -40) pulls the camera only as far as (30, -10), and z keeps -50.
        Assert.Equal(new Vector3(30f, -10f, -50f), s.Camera.transform.position);   // held inside the bounds

        s.TargetB.position = new Vector3(-5f, 0f, 0f);
        // Keypad9 turns on Camera_Tab_AB, and after twenty frames x has moved from 30 toward
        // target B at -5.
        Input.TapKey(KeyCode.Keypad9);
        s.Frame(20);
        Assert.True(s.UI.Camera_Tab_AB);
        Assert.InRange(s.Camera.transform.position.x, -5f, 30f);
        Assert.True(s.Camera.transform.position.x < 29f);                             // heading for target B

        Input.TapKey(KeyCode.Keypad7);
        s.Player.transform.position = Vector3.zero;
        s.Frame(20);
        s.Follow.shakeDuration = 1f;
        s.Follow.max_shakeAmount = 0.5f;
        s.Run(0.5f);
        Assert.True(s.Follow.min_shakeAmount > 0f);
        // With the player back at the origin, any offset from (0, 0, -50) comes from the shake.
        Assert.NotEqual(Vector3.zero, s.Camera.transform.position - new Vector3(0f, 0f, -50f));
        s.Run(0.6f);
        // After 1.1 seconds the one-second shake has ended, and both of its values are back at
        // zero.
        Assert.Equal(0f, s.Follow.shakeDuration);
        Assert.Equal(0f, s.Follow.min_shakeAmount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void CameraJumpShakesAroundItsPlaceThenSettles()
    {
        var s = StageFight.Build(true);
        CameraJump jump = null;
        Engine.Build(() =>
        {
            GameObject go = StageScene.Child(s.Camera.gameObject, "Jump");
            go.transform.localPosition = new Vector3(1f, 2f, 0f);
            jump = go.AddComponent<CameraJump>();
            jump.shakeDuration = 0.5f;
            jump.decreaseFactor = 1f;
        });
        // A fixed seed makes the random shake offsets the same on every run.
        Random.InitState(1);
        var seen = new System.Collections.Generic.HashSet<Vector3>();
        for (int i = 0; i < 10; i++) { s.Frame(); seen.Add(jump.transform.localPosition); }
        // Over two distinct positions shows the jump moved, and each stays within one unit of its
        // start (1, 2, 0).
        Assert.True(seen.Count > 2);
        Assert.All(seen, p => Assert.InRange((p - new Vector3(1f, 2f, 0f)).magnitude, 0f, 1f));
        s.Run(5f);
        Assert.Equal(new Vector3(1f, 2f, 0f), jump.transform.localPosition);
        Assert.Empty(Engine.Exceptions);
    }
}
