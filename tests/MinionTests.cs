using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

// Jobs 14 (summon minions from cards) and 15 (minions fight), on the stage scene.
public class MinionTests
{
    static Minions[] Minions() => Object.FindObjectsOfType<Minions>();

    [Fact]
    public void Job14_DigitKeysSpendMpAndSpawnTheCardsMinion()
    {
        var s = StageFight.Build();
        var spawner = s.MinionSpawner(-3f, s.MinionPrefab(3, global::Minions.Attack_Status.Melee));
        CardScene.Put(s.GM, "A", 3, lv: 2, hp: 80, atk: 12, mp: 20);
        s.SlotCard(0, 3, 2);
        s.GM.minions_total = 5;
        s.Frame();

        Input.TapKey(KeyCode.Alpha1);
        s.Frame();
        Minions m = Assert.Single(Minions());
        Assert.Equal((80f, 12f, 3f, 2), (m.HP_Max, m.ATK_f, m.MOVE_f, m.LV_int));
        Assert.Equal(new Vector3(-3f, 1f, 0.5f), m.transform.position);
        Assert.Equal(80f, s.GM.Player_P.player_MpNow);
        Assert.Equal((1, 1), (s.GM.minions_in_stage, s.GM.MainHand_Click));

        Input.SetKey(KeyCode.LeftControl, true);
        Input.TapKey(KeyCode.Keypad1);
        s.Frame();
        Input.SetKey(KeyCode.LeftControl, false);
        Minions left = Minions().Single(x => x != m);
        Assert.True(left.SEEK_left && left.transform.localScale.x < 0);
        Assert.Equal(60f, s.GM.Player_P.player_MpNow);
        Assert.True(spawner.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.Empty(Engine.Exceptions);
    }
}
