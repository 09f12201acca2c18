using System.Linq;
using UnityEngine;
using Xunit;

// Job 16 (enemy waves and enemies fight), on the stage scene.
public class EnemyTests
{
    static Enemy[] Enemies() => Object.FindObjectsOfType<Enemy>();

    [Fact]
    public void Job16_WavesSetTheGoalSpawnOnTheirTimersAndTheirEnemyHitsThePlayer()
    {
        var s = StageFight.Build();
        GameObject walker = s.EnemyPrefab(1, Enemy.Attack_Status.Melee);
        walker.GetComponent<Enemy>().MOVE_f = 2f;
        walker.GetComponent<Enemy>().ATK_f = 20f;
        GameObject archer = s.EnemyPrefab(9, Enemy.Attack_Status.Ranged);
        Spawner_E sp = s.WaveSpawner(6f, w =>
        {
            w.spawnDelay = 0.5f;
            (w.EnemiesTypeNo1, w.IntervalTime_1, w.TotalPopTime_1) = (Spawner_E.Enemies_Type.E01_公雞, 1f, 3f);
            (w.EnemiesTypeNo2, w.IntervalTime_2, w.TotalPopTime_2, w.SEEK_right_2) = (Spawner_E.Enemies_Type.E02_村民, 2f, 4f, true);
            w.IntervalTime_3 = w.IntervalTime_4 = w.IntervalTime_5 = w.IntervalTime_6 = 1f;
        }, walker, archer);
        s.GM.enemy_total = 10;
        s.Frame();
        Assert.Equal(3 + 2, s.GM.Stage_Target);
        Assert.Empty(Enemies());
        s.Run(0.5f);
        Assert.Equal(2, Enemies().Length);
        Assert.True(sp.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        s.Run(1.1f);
        Assert.Equal(3, Enemies().Length);
        s.Run(3f);
        Assert.Equal((3, 2), (Enemies().Count(e => e.NO_int == 1), Enemies().Count(e => e.NO_int == 9)));
        Assert.Equal(5, s.GM.enemies_in_stage);
        Assert.All(Enemies().Where(e => e.NO_int == 9), e => Assert.True(e.SEEK_right));

        Assert.True(s.Until(() => s.GM.Player_P.player_HpNow < 100f, 3f));
        Assert.Equal(100f - 20f * 0.9f, s.GM.Player_P.player_HpNow, 3);
        Assert.Empty(Engine.Exceptions);
    }

    // The wave raises its flying types only: the falcon (E10) 2.5 and the butterfly (E_26) 1.5 above the spawner.
    [Theory]
    [InlineData(Spawner_E.Enemies_Type.E01_公雞, 0f)]
    [InlineData(Spawner_E.Enemies_Type.E10_獵鷹, 2.5f)]
    [InlineData(Spawner_E.Enemies_Type.E_26蝴蝶, 1.5f)]
    public void WaveEnemiesSpawnAtTheirTypesHeight(Spawner_E.Enemies_Type type, float y)
    {
        var s = StageFight.Build();
        var byType = new GameObject[30];
        byType[0] = s.EnemyPrefab(1, Enemy.Attack_Status.Melee);
        byType[9] = s.EnemyPrefab(10, Enemy.Attack_Status.Ranged);
        byType[25] = s.EnemyPrefab(26, Enemy.Attack_Status.Melee);
        s.WaveSpawner(12f, w =>
        {
            w.spawnDelay = 0.5f;
            (w.EnemiesTypeNo1, w.IntervalTime_1, w.TotalPopTime_1) = (type, 1f, 1f);
            w.IntervalTime_2 = w.IntervalTime_3 = w.IntervalTime_4 = w.IntervalTime_5 = w.IntervalTime_6 = 1f;
        }, byType);
        s.GM.enemy_total = 10;
        s.Run(0.6f);
        Enemy e = Assert.Single(Enemies());
        Assert.Equal(y, e.transform.position.y);
        Assert.Empty(Engine.Exceptions);
    }
}
