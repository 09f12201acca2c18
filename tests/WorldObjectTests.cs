using System.Linq;
using UnityEngine;
using Xunit;

// Job 18 (world objects: walls, graves, loot, bombs), on the stage scene.
public class WorldObjectTests
{
    [Fact]
    public void Job18_EnemyBreaksAWallAndWalksOn_ItsGraveRaisesAMinionAtThePlayersTouch()
    {
        var s = StageFight.Build();
        Obstacle wall = StageFight.Spawn<Obstacle>(s.WallPrefab("Obstacle_M", 60f), 6f);
        GameObject prefab = s.EnemyPrefab(1, Enemy.Attack_Status.Melee);
        prefab.GetComponent<Enemy>().EnemyGrave = s.GravePrefab(s.MinionPrefab(11, Minions.Attack_Status.Melee));
        Enemy e = StageFight.Spawn<Enemy>(prefab, 9f);
        (e.ATK_f, e.MOVE_f) = (25f, 3f);
        s.GM.SkullReborn = true;
        s.GM.minions_total = 5;
        Assert.True(s.Until(() => wall.HP_f < 60f, 3f));
        Assert.Equal(35f, wall.HP_f);
        Assert.True(s.Until(() => wall.HP_f <= 0f, 3f));
        s.Frame();
        Assert.True(wall.GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(10f, wall.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal("collapse", wall.GetComponent<AudioSource>().clip.name);
        Assert.True(s.Until(() => e.moving && e.R2D.velocity.x < 0f, 2f));

        Assert.True(s.Until(() => e.transform.position.x < 4f, 2f));
        e.HP_f = 0f;                                   // a blow fells it; its grave drops where it fell
        Assert.True(s.Until(() => Object.FindObjectOfType<SkullReborn>() != null, 1f));
        SkullReborn grave = Object.FindObjectOfType<SkullReborn>();
        Input.SetAxis("Horizontal", 1f);              // the player walks onto it
        Assert.True(s.Until(() => grave.RePop_one, 2f));
        Input.SetAxis("Horizontal", 0f);
        s.Run(2.1f);
        Assert.Empty(Object.FindObjectsOfType<Minions>());
        grave.transform.GetChild(1).gameObject.SetActive(false);   // the Reborn clip hides the body
        s.Frame(2);
        Minions risen = Assert.Single(Object.FindObjectsOfType<Minions>());
        Assert.Equal((11, 100f, 10f), (risen.NO_int, risen.HP_Max, risen.ATK_f));
        Assert.Equal((1, 1), (s.GM.minions_in_stage, s.GM.HIDDEN_SkullReborn));
        Assert.Empty(Engine.Exceptions);
    }
}
