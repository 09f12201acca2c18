/*
 * A falling object that explodes the first time it hits an object tagged "ground". Start tints it
 * through UIManager, optionally destroys it after 5 seconds, and rolls a random value that is
 * passed to the audio call. On impact OnExplode spawns one Define_Range from the explosion prefab,
 * hands it this object's number and attack value plus fixed spawn bounds, and starts its
 * coroutine. SE_pop then plays a clip chosen by NO_int.
 */
using UnityEngine;

public class SkyfallObject : MonoBehaviour
{
    private GameManager GM;
    public int NO_int;

    public AudioClip[] SE_Clips;

    [HideInInspector]
    public bool SEEK_right;
    [HideInInspector]
    public float ATK_f;
    [HideInInspector]
    public float ATK_Speed_f;
    [HideInInspector]
    public float ATK_Force_f;

    public float Knockback_Time;
    public float Dragging_Time;
    public float Freez_Time;
    public float Burning_Time;
    public float Poisoning_Time;
    public float Bleeding_Time;
    public int Fire_LV;
    public int Poison_LV;
    public int Bleeding_LV;

    public GameObject explosion;

    public GameObject Target_Attack;
    //是否為AOE攻擊
    public bool Zone_Attack;
    //只在爆炸時判定一次攻擊
    public bool attack_one;

    public bool touch_stop;
    //是否會自動銷毀
    public bool auto_destroy;
    private int Random_i;
    private int Random_a;

    private void Start()
    {
        GM = GameManager.instance;
        UIManager.UI_instance.ColorPart(this.gameObject);
        if (auto_destroy)
        {
            Destroy(this.gameObject, 5f);
        }
        //該變SE音效
        Random_i = Random.Range(1, 12);
        Random_a = Random.Range(1, SE_Clips.Length);
    }

    void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "ground")
        {
            OnExplode();
            SE_pop();
        }
    }

    void OnExplode()
    {

        // attack_one acts as a one-shot guard: after the first explosion, later ground hits spawn
        // nothing. If it is ticked in the Inspector, no explosion ever happens.
        if (!attack_one)
        {
            attack_one = true;

            Define_Range explosionClone = Instantiate(explosion, transform.position, Quaternion.identity).GetComponent<Define_Range>(); //生成爆炸               
            explosionClone.Boss_NO_int = NO_int;
            explosionClone.loc_ATK_f = ATK_f;
            explosionClone.auto_destroy = true;
            // The spawned range covers x from −5 to 5 and y from 9 to 10.
            explosionClone.leftSpawnPosX = -5;
            explosionClone.rightSpawnPosX = 5;
            explosionClone.minSpawnPosY = 9;
            explosionClone.maxSpawnPosY = 10;

            explosionClone.Start_Coroutine();            
        }
    }

    /// <summary>
    /// This runs on every ground hit, even after the explosion has already been spawned.
    /// </summary>
    private void SE_pop()
    {
        // Only NO_int 1, 5, 20 and 102 play a sound, each with a fixed clip index; the array needs
        // at least 7 entries for NO_int 102.
        if (SE_Clips != null)
        {
            if (NO_int == 1)
            {
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], Random_i);
            }
            if (NO_int == 5)
            {
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[5], Random_i);
            }
            if (NO_int == 20)
            {
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[1], Random_i);
            }
            if (NO_int == 102)
            {
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[6], Random_i);
            }
        }
    }
}
