/*
 * Spawns enemy prefabs at this object's position and sets how many of them the stage needs. Awake
 * resets GameManager.Stage_Target to 0 and sets the boss target. Start then either begins
 * repeating random spawns or, when UIManager's Camera_Tab_AB is false, six rule-based waves. Each
 * wave repeats one chosen enemy type at a fixed interval for a set time. Start then adds the
 * waves' expected counts to Stage_Target. Every spawn first checks GameManager's enemies_in_stage
 * against enemy_total, counts itself through spawnFX, and is placed 0.5 further along z than the
 * one before. All spawners share these GameManager counters.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Spawner_E : MonoBehaviour
{
    /// <summary>
    /// This value is copied to GameManager.Stage_Target_Boss in Awake.
    /// </summary>
    public int Stage_Boss_i = 999;

    public bool SEEK_right_Random;
    public enum POP_Status { PopRandom, PopRule };
    public POP_Status Enemies_POP;

    [Tooltip("起始是否面向右邊")]
    public bool SEEK_right_1;
    [Tooltip("起始是否面向右邊")]
    public bool SEEK_right_2;
    [Tooltip("起始是否面向右邊")]
    public bool SEEK_right_3;
    [Tooltip("起始是否面向右邊")]
    public bool SEEK_right_4;
    [Tooltip("起始是否面向右邊")]
    public bool SEEK_right_5;
    [Tooltip("起始是否面向右邊")]
    public bool SEEK_right_6;

    /// <summary>
    /// Counts are truncated: TotalPopTime 10 with IntervalTime 3 counts 3.33 for that wave, which
    /// is why the values must divide evenly.
    /// </summary>
    [Tooltip("TotalPopTime數字一定要比IntervalTime大而且能除盡,否則過關目標數會不等於0")]
    public float IntervalTime_1;
    [Tooltip("TotalPopTime數字一定要比IntervalTime大而且能除盡,否則過關目標數會不等於0")]
    public float TotalPopTime_1;
    [Tooltip("TotalPopTime數字一定要比IntervalTime大而且能除盡,否則過關目標數會不等於0")]
    public float IntervalTime_2;
    [Tooltip("TotalPopTime數字一定要比IntervalTime大而且能除盡,否則過關目標數會不等於0")]
    public float TotalPopTime_2;
    [Tooltip("TotalPopTime數字一定要比IntervalTime大而且能除盡,否則過關目標數會不等於0")]
    public float IntervalTime_3;
    [Tooltip("TotalPopTime數字一定要比IntervalTime大而且能除盡,否則過關目標數會不等於0")]
    public float TotalPopTime_3;
    public float IntervalTime_4;
    public float TotalPopTime_4;
    public float IntervalTime_5;
    public float TotalPopTime_5;
    public float IntervalTime_6;
    public float TotalPopTime_6;

    int count_StageTarget;
    /// <summary>
    /// Expected number of spawns for each of the six waves; these are fractional until the sum is
    /// truncated.
    /// </summary>
    float e1, e2, e3, e4, e5, e6;

    /// <summary>
    /// Depth offset for the next spawn; it rises by 0.5 each time so each new enemy gets its own z.
    /// It is only reset to 0 at wave start once it passes 999.
    /// </summary>
    float pos_z;

    public enum Enemies_Type
    {
        /// <summary>
        /// Each value's position (0–29) is used directly as an index into enemies, so the array
        /// order must match this list.
        /// </summary>
        E01_公雞, E02_村民, E03_冒險者, E04_老法師, E05_大劍士, E06_修道士, E07_士兵, E_08狼, E09_弓箭手, E10_獵鷹, E11_盾騎士, E_12矮人礦工, E_13矮人戰士, E_14矮人切割工, E_15矮人工程師, E_16鼠人,
        E_17狗人, E_18貓人, E_19豬人, E_20大猩猩, E_21企鵝, E_22大槌基摩人, E_23魚叉基摩人, E_24海豹, E_25大白熊, E_26蝴蝶, E_27妖精劍士, E_28妖精直射手, E_29妖精曲射手, E_30妖精法師
    };    

    public Enemies_Type EnemiesTypeNo1;
    public Enemies_Type EnemiesTypeNo2;
    public Enemies_Type EnemiesTypeNo3;
    public Enemies_Type EnemiesTypeNo4;
    public Enemies_Type EnemiesTypeNo5;
    public Enemies_Type EnemiesTypeNo6;

    //敵人生成時間
    public float spawnTime = 5;
    //敵人初始化等待
    public float spawnDelay = 3;

    public GameObject[] enemies;

    void Awake()
    {
        // Stage_Target is zeroed here and added to in Start.
        GameManager.instance.Stage_Target = 0;
        GameManager.instance.Stage_Target_Boss = Stage_Boss_i;
    }    

    //遊戲一開始就觸發的生成敵人狀態
    public void Start()
    {
        // In rule mode with Camera_Tab_AB true no waves start here; Start_POP_Enemies has to be
        // called for them to run. The stage target below is added in every mode, random included.
        if (Enemies_POP == POP_Status.PopRandom)
        {
            InvokeRepeating("Random_Spawn", spawnDelay, spawnTime);
        }
        else if (UIManager.UI_instance.Camera_Tab_AB == false)
        {
            Start_POP_Enemies();
        }
        // Each wave count is total time over interval, e.g. TotalPopTime 10 and IntervalTime 2
        // gives 5. A wave with IntervalTime 0 (one left unused) counts 0.
        e1 = IntervalTime_1 != 0 ? (TotalPopTime_1 / IntervalTime_1) : 0;
        e2 = IntervalTime_2 != 0 ? (TotalPopTime_2 / IntervalTime_2) : 0;
        e3 = IntervalTime_3 != 0 ? (TotalPopTime_3 / IntervalTime_3) : 0;
        e4 = IntervalTime_4 != 0 ? (TotalPopTime_4 / IntervalTime_4) : 0;
        e5 = IntervalTime_5 != 0 ? (TotalPopTime_5 / IntervalTime_5) : 0;
        e6 = IntervalTime_6 != 0 ? (TotalPopTime_6 / IntervalTime_6) : 0;

        // The sum is truncated once: two waves of 3.33 add up to 6.66 and give 6.
        count_StageTarget = (int)(e1 + e2 + e3 + e4 + e5 + e6);
        GameManager.instance.Stage_Target += count_StageTarget;
    }

    /// <summary>
    /// All six waves start together, whether or not they are configured.
    /// </summary>
    public void Start_POP_Enemies()
    {
        StartCoroutine(Rule_Spawn_1());
        StartCoroutine(Rule_Spawn_2());
        StartCoroutine(Rule_Spawn_3());
        StartCoroutine(Rule_Spawn_4());
        StartCoroutine(Rule_Spawn_5());
        StartCoroutine(Rule_Spawn_6());
    }

    /// <summary>
    /// Child 0 must carry a ParticleSystem. The stage enemy count goes up here, so every spawn path
    /// has to call this once.
    /// </summary>
    void spawnFX()
    {
        ParticleSystem myChildFX = transform.GetChild(0).GetComponent<ParticleSystem>();      
        GameManager.instance.enemies_in_stage++;
        myChildFX.Play();
    }

    /// <summary>
    /// Any prefab in the array can be picked. k is 0–99, so with SEEK_right_Random set about half
    /// the spawns are flipped. Random spawns skip Revise_posY, and pos_z is never reset in this
    /// mode.
    /// </summary>
    void Random_Spawn()
    {
        if (GameManager.instance.enemies_in_stage < GameManager.instance.enemy_total)
        {
            int i = Random.Range(0, enemies.Length);
            int k = Random.Range(0, 100);
            GameObject PoPEnemies = Instantiate(enemies[i], new Vector3(transform.position.x, transform.position.y, pos_z += 0.5f), transform.rotation);

            Enemy enemy = PoPEnemies.GetComponent<Enemy>();

            if (SEEK_right_Random && k >= 50)
            {
                enemy.Flip();
            }

            spawnFX();
        }
    }

    IEnumerator Rule_Spawn_1()
    {
        // The depth wraps back to 0 only when a wave starts, not during it.
        if (pos_z > 999)
        {
            pos_z = 0;
        }
        // The first spawn comes after spawnDelay, and the wave is cancelled TotalPopTime after
        // that, so the delay does not shorten the window the goal was counted for.
        InvokeRepeating("POP_Spawn_1", spawnDelay, IntervalTime_1);
        yield return new WaitForSeconds(spawnDelay + TotalPopTime_1);
        CancelInvoke("POP_Spawn_1");
    }

    IEnumerator Rule_Spawn_2()
    {
        if (pos_z > 999)
        {
            pos_z = 0;
        }
        InvokeRepeating("POP_Spawn_2", spawnDelay, IntervalTime_2);
        yield return new WaitForSeconds(spawnDelay + TotalPopTime_2);
        CancelInvoke("POP_Spawn_2");
    }

    IEnumerator Rule_Spawn_3()
    {
        if (pos_z > 999)
        {
            pos_z = 0;
        }
        InvokeRepeating("POP_Spawn_3", spawnDelay, IntervalTime_3);
        yield return new WaitForSeconds(spawnDelay + TotalPopTime_3);
        CancelInvoke("POP_Spawn_3");
    }

    IEnumerator Rule_Spawn_4()
    {
        if (pos_z > 999)
        {
            pos_z = 0;
        }
        InvokeRepeating("POP_Spawn_4", spawnDelay, IntervalTime_4);
        yield return new WaitForSeconds(spawnDelay + TotalPopTime_4);
        CancelInvoke("POP_Spawn_4");
    }

    IEnumerator Rule_Spawn_5()
    {
        if (pos_z > 999)
        {
            pos_z = 0;
        }
        InvokeRepeating("POP_Spawn_5", spawnDelay, IntervalTime_5);
        yield return new WaitForSeconds(spawnDelay + TotalPopTime_5);
        CancelInvoke("POP_Spawn_5");

    }

    IEnumerator Rule_Spawn_6()
    {
        if (pos_z > 999)
        {
            pos_z = 0;
        }
        InvokeRepeating("POP_Spawn_6", spawnDelay, IntervalTime_6);
        yield return new WaitForSeconds(spawnDelay + TotalPopTime_6);
        CancelInvoke("POP_Spawn_6");
    }

    /// <summary>
    /// Instantiate names a copy after its prefab plus "(Clone)", so the name check finds copies of
    /// those two array slots.
    /// </summary>
    void Revise_posY(GameObject POP_E)
    {
        // Only the flying types are raised: a copy of slot 9's prefab by 2.5, of slot 25's by 1.5.
        // A shorter array or an empty slot raises nothing.
        if (enemies.Length > 9 && enemies[9] && POP_E.name == enemies[9].name + "(Clone)")
        {
            POP_E.transform.position = new Vector3(transform.position.x, gameObject.transform.position.y + 2.5f, pos_z);
        }
        if (enemies.Length > 25 && enemies[25] && POP_E.name == enemies[25].name + "(Clone)")
        {
            POP_E.transform.position = new Vector3(transform.position.x, gameObject.transform.position.y + 1.5f, pos_z);
        }

    }

    void POP_Spawn_1()
    {
        if (GameManager.instance.enemies_in_stage < GameManager.instance.enemy_total)
        {
            // The enum value is the array index, so enemies must be long enough for the chosen
            // type.
            int i = (int)EnemiesTypeNo1;                      
            // pos_z is incremented before it is used, so the first enemy sits at z 0.5.
            GameObject PoPEnemies = Instantiate(enemies[i], new Vector3(transform.position.x, transform.position.y, pos_z += 0.5f), transform.rotation);

            Revise_posY(PoPEnemies);

            Enemy enemy = PoPEnemies.GetComponent<Enemy>();
            // When set, the new enemy is flipped once after spawning.
            if (SEEK_right_1)
            {
                enemy.Flip();
            }

            spawnFX();
        }
    }

    void POP_Spawn_2()
    {
        if (GameManager.instance.enemies_in_stage < GameManager.instance.enemy_total)
        {
            int i = (int)EnemiesTypeNo2;
            GameObject PoPEnemies = Instantiate(enemies[i], new Vector3(transform.position.x, transform.position.y, pos_z += 0.5f), transform.rotation);

            Revise_posY(PoPEnemies);

            Enemy enemy = PoPEnemies.GetComponent<Enemy>();
            if (SEEK_right_2)
            {
                enemy.Flip();
            }

            spawnFX();
        }

    }

    void POP_Spawn_3()
    {
        if (GameManager.instance.enemies_in_stage < GameManager.instance.enemy_total)
        {
            int i = (int)EnemiesTypeNo3;
            GameObject PoPEnemies = Instantiate(enemies[i], new Vector3(transform.position.x, transform.position.y, pos_z += 0.5f), transform.rotation);

            Revise_posY(PoPEnemies);

            Enemy enemy = PoPEnemies.GetComponent<Enemy>();
            if (SEEK_right_3)
            {
                enemy.Flip();
            }

            spawnFX();
        }
    }

    void POP_Spawn_4()
    {
        if (GameManager.instance.enemies_in_stage < GameManager.instance.enemy_total)
        {
            int i = (int)EnemiesTypeNo4;
            GameObject PoPEnemies = Instantiate(enemies[i], new Vector3(transform.position.x, transform.position.y, pos_z += 0.5f), transform.rotation);

            Revise_posY(PoPEnemies);

            Enemy enemy = PoPEnemies.GetComponent<Enemy>();
            if (SEEK_right_4)
            {
                enemy.Flip();
            }

            spawnFX();
        }

    }

    void POP_Spawn_5()
    {
        if (GameManager.instance.enemies_in_stage < GameManager.instance.enemy_total)
        {
            int i = (int)EnemiesTypeNo5;
            GameObject PoPEnemies = Instantiate(enemies[i], new Vector3(transform.position.x, transform.position.y, pos_z += 0.5f), transform.rotation);

            Revise_posY(PoPEnemies);

            Enemy enemy = PoPEnemies.GetComponent<Enemy>();
            if (SEEK_right_5)
            {
                enemy.Flip();
            }

            spawnFX();
        }
    }

    void POP_Spawn_6()
    {

        if (GameManager.instance.enemies_in_stage < GameManager.instance.enemy_total)
        {
            int i = (int)EnemiesTypeNo6;
            GameObject PoPEnemies = Instantiate(enemies[i], new Vector3(transform.position.x, transform.position.y, pos_z += 0.5f), transform.rotation);

            Revise_posY(PoPEnemies);

            Enemy enemy = PoPEnemies.GetComponent<Enemy>();
            if (SEEK_right_6)
            {
                enemy.Flip();
            }

            spawnFX();
        }

    }

}
