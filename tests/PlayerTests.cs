/*
 * Tests the player's movement, jumping, damage and ailments on a stage built by StageFight.Build.
 * Time advances through s.Frame and s.Run, and the test Input's axes, buttons and keys steer the
 * player. Assertions read the player's Rigidbody2D, animator bools, the GameManager ailment flags
 * and Player_P health, so they check what the control and damage code actually wrote. Health
 * starts at 100; the expected losses follow the level-based damage share and the ailment tick
 * schedules given in the inline comments.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 10 (player movement) and 11 (player damage, ailments and death), on the stage scene.
public class PlayerTests
{
    [Fact]
    public void Job10_PlayerRunsTurnsJumpsAndCrouches()
    {
        var s = StageFight.Build(true);
        s.PlayerBody.drag = 0f;                                 // no friction: the speed cap shows exactly
        s.Frame();
        Input.SetAxis("Horizontal", 1f);
        // Five frames of full right input reach the speed cap, which is checked to three decimals.
        s.Frame(5);
        Assert.Equal(5f, s.PlayerBody.velocity.x, 3);          // capped at player_Move_Speed
        Assert.True(s.GM.Moving);

        Input.SetAxis("Horizontal", -1f);
        // Three frames of left input turn the player, mirroring both the body and its hurt display
        // through a negative x scale.
        s.Frame(3);
        Assert.False(s.Control.facingRight);
        Assert.True(s.Player.transform.localScale.x < 0 && s.PlayerHurt.transform.localScale.x < 0);

        Input.SetAxis("Horizontal", 0f);
        Input.TapKey(KeyCode.Space);
        // One frame after the Space tap the body already moves upward; ten frames later it is in
        // the air with the jump animation and sound.
        s.Frame();
        Assert.True(s.PlayerBody.velocity.y > 0f);
        s.Frame(10);                                            // in the air now
        Assert.True(s.Control.HangTime > 0f && s.PlayerAnim.GetBool("Jump"));
        Assert.Equal("jump", s.Player.GetComponent<AudioSource>().clip.name);

        // Velocity and position are reset so the crouch checks start from rest.
        s.PlayerBody.velocity = Vector2.zero;
        s.Player.transform.position = Vector3.zero;
        Input.SetAxis("Vertical", -1f);
        Input.SetAxis("Horizontal", 1f);
        s.Frame(3);
        Assert.True(s.Control.squat && s.PlayerAnim.GetBool("Squat"));
        // Crouching moves the first child down to (1.2, -1.2, 0).
        Assert.Equal(new Vector3(1.2f, -1.2f, 0f), s.Player.transform.GetChild(0).localPosition);
        // Holding full right while crouched gives only 0.02 of x velocity, against 5 when running.
        Assert.Equal(0.02f, s.PlayerBody.velocity.x, 4);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(0, false)]      // nothing under the feet
    [InlineData(9, true)]       // standing on an enemy
    [InlineData(10, true)]      // on a floor
    public void JumpNeedsFooting(int layer, bool jumps)
    {
        var s = StageFight.Build(true);
        s.Player.transform.position = new Vector3(0f, 20f, 0f);
        // Layer 0 builds no object at all, so that case leaves nothing under the player. The
        // others put a collider one unit below the feet.
        if (layer != 0)
        {
            var under = new GameObject("under") { layer = layer };
            under.transform.position = new Vector3(0f, 19f, 0f);
            under.AddComponent<BoxCollider2D>();
        }
        s.Frame();
        // Button A jumps just as Space does in the movement test; only whether y velocity turned
        // positive is checked.
        Input.TapButton("A");
        s.Frame();
        Assert.Equal(jumps, s.PlayerBody.velocity.y > 0f);
    }

    [Theory]
    [InlineData(0.01f)]     // a frame shorter than the fixed step runs none: the press waits for the next step
    [InlineData(0.04f)]     // a frame of two fixed steps: the first takes the press, the second not again
    public void AJumpPressJumpsOnce_HoweverManyFixedStepsItsFrameRuns(float frame)
    {
        var s = StageFight.Build(true);
        s.PlayerBody.drag = 0f;
        // One unit above the enemy gives footing at each fixed step, so only the one-press rule
        // can stop a second jump.
        s.Player.transform.position = s.Enemy.transform.position + Vector3.up;    // on the enemy: footing at every step
        s.Frame();
        Input.TapKey(KeyCode.Space);
        // One frame of the given length, then a normal frame. With 0.04 s two fixed steps run in
        // the first frame; with 0.01 s none run until the next.
        Engine.Frame(frame);
        s.Frame();
        // 1000 x 0.02 = 20 with zero drag; a second step that also took the press would double it.
        Assert.Equal(1000f * 0.02f, s.PlayerBody.velocity.y, 3);     // one fixed step of player_Jump's force
    }

    /// <summary>An enemy's melee hit from the pool, carrying the given ailment, placed on the player.</summary>
    static Enemy_Melee Hit(StageScene s, float atk, System.Action<Enemy_Melee> ailment = null)
    {
        // The hit is activated only after its attack, ailment and position are set, so it carries
        // them when it turns on.
        Enemy_Melee hit = s.Pool.GetPooled_E_Melee_One().GetComponent<Enemy_Melee>();
        hit.ATK_f = atk;
        ailment?.Invoke(hit);
        hit.transform.position = s.Player.transform.position;
        hit.gameObject.SetActive(true);
        return hit;
    }

    [Fact]
    public void Job11_EnemyHitsBurnAndKillThePlayer_LosePanelAndDefeatDialogueOpen()
    {
        var s = StageFight.Build(true);
        s.Frame(5);
        Hit(s, 30f, h => (h.Fire_LV, h.Knockback_Time) = (2, 0.5f));
        s.Frame();
        // 100 - 27 - 2 = 71: level 1 takes 0.9 of 30, plus the first burn tick of Fire_LV 2.
        Assert.Equal(100f - 30f * 0.9f - 2f, s.GM.Player_P.player_HpNow, 3);   // level 1 takes 0.9; the first burn tick at once
        Assert.True(s.GM.Burning && s.GM.Knockback);
        s.Run(6f);
        Assert.False(s.GM.Burning);
        // 73 is the health after the hit alone; four ticks of 2 bring it to 65.
        Assert.Equal(73f - 4 * 2f, s.GM.Player_P.player_HpNow, 3);           // ticks at 0, 1, 2 and 3 s

        // Even at the 0.9 share this takes 180, far more than the 65 left.
        Hit(s, 200f);
        s.Frame();
        Assert.True(s.GM.Player_P.player_HpNow <= 0f);
        Assert.Equal(1, s.GM.Player_P.DeathCount);
        Assert.False(s.Control.enabled || s.AttackMod.enabled);
        Assert.True(s.PlayerAnim.GetBool("Die"));
        Assert.False(s.UI.UiObject[13].activeSelf);
        s.Run(1.1f);
        Assert.True(s.UI.UiObject[13].activeSelf);
        Assert.Equal(UIManager.G_Status.Lose, s.UI.Game_Status);
        Assert.Equal(0f, Time.timeScale);
        // Three seconds later the dialogue panel shows the first defeat line, and DeathCount is
        // still 1, so one death is counted once.
        s.Run(3f);
        Assert.True(s.UI.UiObject[15].activeSelf);
        Assert.Equal("US 50", s.LangUI.Text_Message.text);                     // the first defeat line
        Assert.Equal(1, s.GM.Player_P.DeathCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(1, 0.9f)]
    [InlineData(15, 0.8f)]
    [InlineData(25, 0.7f)]
    [InlineData(35, 0.6f)]
    [InlineData(45, 0.5f)]
    public void DamageShrinksWithLevel_AndASecondHitInsideTheWindowIsIgnored(int level, float share)
    {
        var s = StageFight.Build(true);
        s.GM.Player_P.player_LV = level;
        // A health of 1000 keeps all three hits from killing the player.
        s.GM.Player_P.player_HpMax = s.GM.Player_P.player_HpNow = 1000f;
        s.Run(3f, 0.1f);
        s.Control.TakeDamage(100f);
        Assert.Equal(1000f - 100f * share, s.GM.Player_P.player_HpNow, 3);
        // Level 15, for example: the window is 0.75 s. After 0.72 s the second hit is ignored;
        // 0.06 s later the third lands, leaving 1000 - 160 = 840.
        s.Run(level * 0.05f - 0.03f);                           // the window is level x 0.05 s
        s.Control.TakeDamage(100f);
        Assert.Equal(1000f - 100f * share, s.GM.Player_P.player_HpNow, 3);
        s.Run(0.06f);
        s.Control.TakeDamage(100f);
        Assert.Equal(1000f - 200f * share, s.GM.Player_P.player_HpNow, 3);
    }

    [Theory]
    [InlineData("burn", 3, 4 * 3f, 1f, 0.8f)]            // Fire_LV a second from 0 s for 4 s: 4 ticks, in yellow
    [InlineData("poison", 2, 4 * 4f, 0f, 0.5f)]          // 4% of max every 2 s for 8 s: 4 ticks, in green
    [InlineData("bleed", 3, 6 * 3f, 0.5f, 0f)]           // Bleeding_LV every 0.25 s from 0.5 s to 2 s: 6 ticks, in red
    public void DamagingAilmentsTickThenEnd(string ailment, int level, float loss, float red, float green)
    {
        var s = StageFight.Build(true);
        s.Frame();
        if (ailment == "burn") s.GM.Fire_LV = level;
        else if (ailment == "poison") s.GM.Poison_LV = level;
        else s.GM.Bleeding_LV = level;
        // The level is set after the first frame. The last Text under the hurt display is the
        // newest tick's number, read after 0.6 s.
        s.Run(0.6f);
        Text number = s.PlayerHurt.GetComponentsInChildren<Text>().Last();
        // Burn and bleed show their level of 3; poison shows 4, which is 4% of the maximum of 100.
        Assert.Equal("-" + (ailment == "poison" ? 4 : 3), number.text);
        Assert.Equal((red, green, 0f), (number.color.r, number.color.g, number.color.b));
        // 12 s in all is past the longest schedule, poison's 8 s.
        s.Run(11.4f, 0.1f);
        Assert.Equal(100f - loss, s.GM.Player_P.player_HpNow, 3);
        Assert.False(s.GM.Burning || s.GM.Poisoning || s.GM.Bleeding);
        Assert.Equal(0, s.GM.Fire_LV + s.GM.Poison_LV + s.GM.Bleeding_LV);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AnImmunePlayerDoesNotBurn()
    {
        var s = StageFight.Build(true);
        // Immunity is set before the burn level, and the player keeps full health through 3 s at
        // Fire_LV 5.
        s.GM.No_Burning = true;
        s.Frame();
        s.GM.Fire_LV = 5;
        s.Run(3f, 0.1f);
        Assert.Equal(100f, s.GM.Player_P.player_HpNow);
        Assert.False(s.GM.Burning);
    }

    [Fact]
    public void FreezeDragAndKnockbackHoldThePlayerThenRelease()
    {
        var s = StageFight.Build(true);
        s.Frame();
        s.GM.Freez_Time = 2f;
        s.GM.Dragging_Time = 1f;
        s.GM.Knockback_Time = 0.5f;
        // One frame after the three timers are set, control is off, x is frozen, drag is 100 and
        // both debuff effects play.
        s.Frame();
        Assert.False(s.Control.enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation, s.PlayerBody.constraints);
        Assert.Equal(100f, s.PlayerBody.drag);
        Assert.True(s.GM.Knockback && s.Control.DeBuff_Status[0].isPlaying && s.Control.DeBuff_Status[1].isPlaying);
        s.Run(1f);
        Assert.False(s.GM.Knockback);
        // By 2.1 s the 2 s freeze has ended: control returns and only rotation stays frozen.
        s.Run(1.1f);
        Assert.True(s.Control.enabled);
        Assert.Equal(RigidbodyConstraints2D.FreezeRotation, s.PlayerBody.constraints);
        Assert.False(s.GM.Freezing);
        Assert.Equal(100f, s.PlayerBody.drag);                // slowing lasts 6 s whatever Dragging_Time says
        // At 6.1 s in all, drag is back to 0 and Dragging is off.
        s.Run(4f);
        Assert.Equal(0f, s.PlayerBody.drag);
        Assert.False(s.GM.Dragging);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DeathAfterTheStageIsWonOpensNoLosePanel()
    {
        var s = StageFight.Build(true);
        s.Frame();
        // The Win status is set before health drops. The player still stops, but no lose panel
        // opens and the status stays Win.
        s.UI.Game_Status = UIManager.G_Status.Win;
        s.GM.Player_P.player_HpNow = 0f;
        s.Run(2f);
        Assert.False(s.Control.enabled);
        Assert.False(s.UI.UiObject[13].activeSelf);
        Assert.Equal(UIManager.G_Status.Win, s.UI.Game_Status);
    }
}
