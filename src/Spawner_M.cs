/*
 * Spawns the minion prefab at minionsIndex one unit above the spawner while the GameManager's
 * stage count is below its total, and copies this spawner's stats onto it. Spawn_m_to_L also calls
 * Flip on the minion. Both play the first child's particle effect and raise the stage count.
 */
using System.Diagnostics;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class Spawner_M : MonoBehaviour
{
    private Transform player;
    public float spawnDelay;
    public float spawnTime = 3f;
    public GameObject[] minions;
    [HideInInspector]
    public int minionsIndex;
    public int LV_int;
    public float HP_Max;
    public float MP_Max;
    public float HEAL_f;
    public float ATK_f;
    public float ATK_Force_f;
    public float MOVE_f;
    private float pos_z;
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").transform;
        // In follow mode the spawner is parented to the player at zero offset and every sprite
        // under it is hidden, so it moves with the player unseen.
        if (GameManager.instance.Spawner_M_Follow == true)
        {
            gameObject.transform.parent = player.gameObject.transform;
            transform.localPosition = new Vector3(0, 0, 0);
            foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
                spriteRenderer.enabled = false;
        }
    }
    public void Spawn_m_to_R()
    {
        // pos_z steps by 0.5 per spawn, so each minion gets its own z; once it passes 999 it
        // restarts, e.g. after 999.5 the next spawn is at 0.5.
        if (pos_z > 999f)
        {
            pos_z = 0f;
        }
        if (GameManager.instance.minions_in_stage < GameManager.instance.minions_total)
        {
            Minions Minion = Instantiate(minions[minionsIndex], new Vector3(transform.position.x, transform.position.y + 1, pos_z += 0.5f), transform.rotation).GetComponent<Minions>();
            Minion.LV_int = LV_int;
            Minion.HP_Max = HP_Max;
            Minion.MP_Max = MP_Max;
            Minion.HEAL_f = HEAL_f;
            Minion.ATK_f = ATK_f;
            Minion.ATK_Force_f = ATK_Force_f;
            Minion.MOVE_f = MOVE_f;
            ParticleSystem SpawnFX = transform.GetChild(0).GetComponent<ParticleSystem>();
            // The count rises with each spawn; the cap check above compares against this count.
            GameManager.instance.minions_in_stage++;
            SpawnFX.Play();
        }
    }
    public void Spawn_m_to_L()
    {
        if (pos_z > 999f)
        {
            pos_z = 0f;
        }
        if (GameManager.instance.minions_in_stage < GameManager.instance.minions_total)
        {
            Minions Minion = Instantiate(minions[minionsIndex], new Vector3(transform.position.x, transform.position.y + 1, pos_z += 0.5f), transform.rotation).GetComponent<Minions>();
            Minion.LV_int = LV_int;
            Minion.HP_Max = HP_Max;
            Minion.MP_Max = MP_Max;
            Minion.HEAL_f = HEAL_f;
            Minion.ATK_f = ATK_f;
            Minion.ATK_Force_f = ATK_Force_f;
            Minion.MOVE_f = MOVE_f;
            // The only difference from Spawn_m_to_R: Flip is called on the new minion after its
            // stats are set.
            Minion.Flip();
            ParticleSystem SpawnFX = transform.GetChild(0).GetComponent<ParticleSystem>();
            GameManager.instance.minions_in_stage++;
            SpawnFX.Play();
        }
    }
}
