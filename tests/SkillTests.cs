using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Skill = GameManager.AttackSkill;

// Jobs 12 (hand skills) and 13 (head skills), on the stage scene.
public class SkillTests
{
    static StageScene Stage(Skill main, Skill off = Skill.None, Skill head = Skill.None, int level = 1)
    {
        var s = StageScene.Build();
        s.Equip(main, off, head, level);
        s.Frame();
        return s;
    }

    /// <summary>Holds a button for the given frames, then lets go.</summary>
    static void Charge(StageScene s, string button, int frames)
    {
        Input.SetButton(button, true);
        s.Frame(frames);
        Input.SetButton(button, false);
        s.Frame();
    }

    static GameObject Spawned(string prefab) => Object.FindObjectsOfType<GameObject>().SingleOrDefault(g => g.name == prefab + "(Clone)");

    [Fact]
    public void Job12_ChargedFireballCostsMpFliesAndBurnsTheEnemy()
    {
        var s = Stage(Skill.RangedFireball);
        Charge(s, "X", 30);
        Assert.Equal(90f, s.GM.Player_P.player_MpNow);
        s.Run(0.52f);
        GameObject ball = Spawned("Fireball");
        Assert.Equal(10f, ball.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(1.3f, ball.transform.localScale.x, 3);          // 1% bigger per charge frame
        s.Run(0.5f);
        Assert.Null(Spawned("Fireball"));
        Assert.True(s.Enemy.Burning);                                 // Fire_LV = skill level 1, first tick at once
        Assert.Equal(1000f - (1 + 20 + 30 * 1.2f) - 1f, s.Enemy.HP_f, 3);  // level + attack + charge x LV_1x
        Assert.Equal("1 Hit!", s.UI.Combo_Text.text);
        Assert.Empty(Engine.Exceptions);
    }
}
