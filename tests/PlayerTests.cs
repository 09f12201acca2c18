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
        var s = StageScene.Build();
        s.Frame();
        Input.SetAxis("Horizontal", 1f);
        s.Frame(5);
        Assert.Equal(5f, s.PlayerBody.velocity.x, 3);          // capped at player_Move_Speed
        Assert.True(s.GM.Moving);

        Input.SetAxis("Horizontal", -1f);
        s.Frame(3);
        Assert.False(s.Control.facingRight);
        Assert.True(s.Player.transform.localScale.x < 0 && s.PlayerHurt.transform.localScale.x < 0);

        Input.SetAxis("Horizontal", 0f);
        Input.TapKey(KeyCode.Space);
        s.Frame();
        Assert.True(s.PlayerBody.velocity.y > 0f);
        s.Frame(10);                                            // in the air now
        Assert.True(s.Control.HangTime > 0f && s.PlayerAnim.GetBool("Jump"));
        Assert.Equal("jump", s.Player.GetComponent<AudioSource>().clip.name);

        s.PlayerBody.velocity = Vector2.zero;
        s.Player.transform.position = Vector3.zero;
        Input.SetAxis("Vertical", -1f);
        Input.SetAxis("Horizontal", 1f);
        s.Frame(3);
        Assert.True(s.Control.squat && s.PlayerAnim.GetBool("Squat"));
        Assert.Equal(new Vector3(1.2f, -1.2f, 0f), s.Player.transform.GetChild(0).localPosition);
        Assert.Equal(0.02f, s.PlayerBody.velocity.x, 4);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(0, false)]      // nothing under the feet
    [InlineData(9, true)]       // standing on an enemy
    [InlineData(10, true)]      // on a floor
    public void JumpNeedsFooting(int layer, bool jumps)
    {
        var s = StageScene.Build();
        s.Player.transform.position = new Vector3(0f, 20f, 0f);
        s.PlayerBody.gravityScale = 0f;
        if (layer != 0)
        {
            var under = new GameObject("under") { layer = layer };
            under.transform.position = new Vector3(0f, 19f, 0f);
            under.AddComponent<BoxCollider2D>();
        }
        s.Frame();
        Input.TapButton("A");
        s.Frame();
        Assert.Equal(jumps, s.PlayerBody.velocity.y > 0f);
    }

    /// <summary>An enemy's melee hit from the pool, carrying the given ailment, placed on the player.</summary>
    static Enemy_Melee Hit(StageScene s, float atk, System.Action<Enemy_Melee> ailment = null)
    {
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
        var s = StageScene.Build();
        s.PlayerBody.gravityScale = 0f;
        s.Frame(5);
        Hit(s, 30f, h => h.Fire_LV = 2);
        s.Frame();
        Assert.Equal(100f - 30f * 0.9f - 2f, s.GM.Player_P.player_HpNow, 3);   // level 1 takes 0.9; the first burn tick at once
        Assert.True(s.GM.Burning);
        s.Run(6f);
        Assert.False(s.GM.Burning);
        Assert.Equal(73f - 4 * 2f, s.GM.Player_P.player_HpNow, 3);           // ticks at 0, 1, 2 and 3 s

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
        s.Run(3f);
        Assert.True(s.UI.UiObject[15].activeSelf);
        Assert.Equal("US 50", s.LangUI.Text_Message.text);                     // the first defeat line
        Assert.Equal(1, s.GM.Player_P.DeathCount);
        Assert.Empty(Engine.Exceptions);
    }
}
