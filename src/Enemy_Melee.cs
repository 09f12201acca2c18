/*
 * An enemy attack object, a swing or a projectile, that damages objects tagged Minions, Player and
 * obstacles on trigger contact, copies its nonzero status timers and levels onto the target, and
 * pushes the target away. With Zone_Attack set, every newly entered collider is hit, and
 * overlapping targets are hit again every NotContinuous_time seconds; otherwise contacts count
 * only until action_one is set. Each hit ends through flying_Object_touch or
 * Obstacle_ground_NoBodySprite, which attach the object to the target, spawn explosion, or
 * deactivate or destroy it. OnDisable restores the collider, gravity and Trajectory, so a
 * deactivated object can be enabled again and start fresh.
 */
using UnityEngine;

public class Enemy_Melee : MonoBehaviour
{
    GameManager GM;
    public int NO_int; // 怪物專屬ID

    //音效
    public AudioClip[] SE_Clips;//0.

    /// <summary>
    /// Chooses the side on which flying_Object_touch spawns the hit effect: one unit to the right
    /// when true, one unit to the left when false.
    /// </summary>
    [HideInInspector]
    public bool SEEK_right;//判斷左右

    [HideInInspector]
    public float ATK_f;//攻擊力
    [HideInInspector]
    public float ATK_Speed_f;//攻速
    [HideInInspector]
    public float ATK_Force_f;//擊飛力道
    [Header("負面屬性 不為0才開啟")]
    public float Knockback_Time;//擊退時間
    [Header("負面屬性 不為0才開啟")]
    public float Dragging_Time;//拖曳時間
    [Header("負面屬性 不為0才開啟")]
    public float Freez_Time;//冰結時間
    [Header("負面屬性 不為0才開啟")]
    public float Burning_Time;//燃燒時間
    [Header("負面屬性 不為0才開啟")]
    public float Poisoning_Time;//毒擊時間
    [Header("負面屬性 不為0才開啟")]
    public float Bleeding_Time;//流血時間
    /// <summary>
    /// The levels are copied like the timers, only when nonzero, so a zero level leaves the
    /// target's current level in place.
    /// </summary>
    [Range(0, 10)]
    [Tooltip("著火,中毒,流血 的時間設定後記得設定效果等級")]
    public int Fire_LV;
    [Range(0, 10)]
    [Tooltip("著火,中毒,流血 的時間設定後記得設定效果等級")]
    public int Poison_LV;
    [Range(0, 10)]
    [Tooltip("著火,中毒,流血 的時間設定後記得設定效果等級")]
    public int Bleeding_LV;
    public GameObject explosion;//爆炸效果
    /// <summary>
    /// Holds the last collider entered. A second enter by that same object goes through MeleeHp
    /// instead of the tag branches, and OnExplode and the auto_destroy path place their explosion
    /// at this object's position.
    /// </summary>
    public GameObject Target_Attack;

    public bool Zone_Attack;
    /// <summary>
    /// When set, each hit spawns explosion under the target's second child. On the hit where
    /// Penetrate_Unit equals Int_Penetrate, this object is also attached there, and OnExplode
    /// spawns at the target instead of here.
    /// </summary>
    public bool touch_get_new_root; // 碰到物件的反應
    public bool auto_destroy; // 自動銷毀
    public bool Use_Pool_FX;//開啟 啟用對象池的FX

    /// <summary>
    /// Compared for equality with Penetrate_Unit, which only the Zone_Attack branch increments.
    /// With Int_Penetrate 2, the first Minion hit only spawns an effect, and the second attaches
    /// the object. Outside Zone_Attack the count stays 0, so the object attaches only when this is
    /// 0.
    /// </summary>
    public int Int_Penetrate;//穿透次數

    private bool action_one;
    private float FX_time;
    /// <summary>
    /// Each OnTriggerStay2D call adds deltaTime, one call per overlapping collider, so several
    /// overlapping targets make it reach NotContinuous_time sooner.
    /// </summary>
    private float HourMeter;
    private float NotContinuous_time = 0.5f;
    private int Random_i;
    private int Random_a;
    private int Penetrate_Unit;//穿透單位
    void Start()
    {
        GM = GameManager.instance;
        UIManager.UI_instance.ColorPart(gameObject);

        if(auto_destroy)
        {
            // Destroyed after 5 seconds. Objects with auto_destroy set are also skipped by the
            // deactivation paths below, which destroy them instead.
            Destroy(this.gameObject, 5);
        }
        // Range with int bounds excludes the upper one, so this is 1 to 11; it is passed as the
        // second argument of every LocalPlayAudio call in SE_pop and flying_Object_touch.
        Random_i = UnityEngine.Random.Range(1, 12);
        Random_a = UnityEngine.Random.Range(1, SE_Clips.Length);
    }
    /// <summary>
    /// Undoes what a hit may have changed, so the next enable starts clean: it clears the one-shot
    /// flag and the hit count, turns the collider back on (flying_Object_touch turns it off), sets
    /// gravity to zero and re-enables Trajectory.
    /// </summary>
    private void OnDisable()
    {
        // 初始化
        action_one = false;//開關
        Penetrate_Unit = 0;//穿透數
        GetComponent<BoxCollider2D>().enabled = true;
        if(GetComponent<Rigidbody2D>() != null)
        {
            GetComponent<Rigidbody2D>().gravityScale = 0.0f;//重力關閉
        }
        if (GetComponent<Trajectory>() != null)
        {
            GetComponent<Trajectory>().enabled = true;
        }
    }
    /// <summary>
    /// action_one lets explosion spawn at most once per activation, but the object is deactivated
    /// on every call.
    /// </summary>
    void OnExplode()
    {
        if (!action_one)
        {
            action_one = true;

            //旋轉方向
            Quaternion _Random = Quaternion.Euler(0f, 0f, UnityEngine.Random.Range(0, 360));

            // With no target recorded, the explosion spawns at this object's position with no
            // rotation; in the other cases it gets a random z rotation.
            if (Target_Attack == null)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
            }
            else
            {
                if (touch_get_new_root)
                {
                    Instantiate(explosion, Target_Attack.transform.position, _Random);
                }
                else
                {
                    Instantiate(explosion, transform.position, _Random);
                }
            }
        }
        gameObject.SetActive(false);
    }
    private void OnTriggerStay2D(Collider2D col)
    {
        // The lifetime only advances while something overlaps the trigger. With ATK_Speed_f 0.3,
        // the object switches off after about 0.3 s of overlap, not 0.3 s after it was spawned.
        FX_time += Time.deltaTime; //特效生成事件
        if (FX_time > ATK_Speed_f)
        {
            FX_time = 0;
            // auto_destroy objects stay active here and are ended by the Destroy call from Start.
            if(!auto_destroy)
            {
                gameObject.SetActive(false);
            }
        }

        HourMeter += Time.deltaTime; //等待時間
        // Only Zone_Attack objects hit again during a continued overlap; the one-shot kind does
        // its damage only in OnTriggerEnter2D.
        if (Zone_Attack == true && HourMeter > NotContinuous_time)
        {
            if (col.gameObject.tag == "Minions") // 卡比
            {
                Minions minions = col.gameObject.GetComponent<Minions>();

                // The push is applied only when the target's gravityScale is exactly 1.
                if (col.GetComponent<Rigidbody2D>().gravityScale == 1)
                {
                    Addaforce(col.transform);
                }
                // Unlike the enter paths, this copies Knockback_Time even when it is 0, and it
                // copies no other status values.
                minions.Knockback_Time = Knockback_Time; //負面状態
                minions.HP_f = minions.HP_f - ATK_f;
                HourMeter = 0;
            }
            else if (col.gameObject.tag == "Player") // 爆怒
            {
                PlayerControl player = col.gameObject.GetComponent<PlayerControl>();

                // The damage is skipped when the HP held in GameManager's player data is exactly
                // 0.
                if (GM.Player_P.player_HpNow != 0)
                {
                    player.TakeDamage(ATK_f);
                   
                    Addaforce(col.transform);
                    // HourMeter is reset only after a hit, so for other tags it keeps growing, and
                    // the next matching target is hit at once.
                    HourMeter = 0;
                }
            }
            else if (col.gameObject.tag == "Obstacle_M")
            {
                col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;
                HourMeter = 0;
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (Target_Attack == col.gameObject) // 拼卡比  為了當子彈穿透  子彈一次只會擊中一次
        {
            MeleeHp(Target_Attack);
        }
        else
        {
            // The target is replaced before any tag check, so colliders that take no damage also
            // become Target_Attack.
            Target_Attack = col.gameObject;

            //區域攻擊的設定
            if (Zone_Attack == true)
            {
                // Obstacle_M objects take this Minions path and read a Minions component from the
                // collider.
                if (col.gameObject.tag == "Minions" || col.gameObject.tag == "Obstacle_M")
                {
                    // The count goes up before flying_Object_touch compares it, so the first hit
                    // compares 1 with Int_Penetrate.
                    Penetrate_Unit++;
                    flying_Object_touch(col.gameObject);

                    Minions minions = col.gameObject.GetComponent<Minions>();

                    if (col.GetComponent<Rigidbody2D>().gravityScale == 1)
                    {
                        Addaforce(col.transform);
                    }
                    if (Knockback_Time != 0) { minions.Knockback_Time = Knockback_Time; }
                    if (Dragging_Time != 0) { minions.Dragging_Time = Dragging_Time; }
                    if (Freez_Time != 0) { minions.Freez_Time = Freez_Time; }
                    if (Burning_Time != 0) { minions.Burning_Time = Burning_Time; }
                    if (Poisoning_Time != 0) { minions.Poisoning_Time = Poisoning_Time; }
                    if (Bleeding_Time != 0) { minions.Bleeding_Time = Bleeding_Time; }
                    if (Fire_LV != 0) { minions.Fire_LV = Fire_LV; }
                    if (Poison_LV != 0) { minions.Poison_LV = Poison_LV; }
                    if (Bleeding_LV != 0) { minions.Bleeding_LV = Bleeding_LV; }

                    minions.HP_f = minions.HP_f - ATK_f;//傷害層層疊加

                    SE_pop();
                }
                else if (col.gameObject.tag == "Player")
                {
                    PlayerControl player = col.gameObject.GetComponent<PlayerControl>();

                    Penetrate_Unit++;
                    flying_Object_touch(col.gameObject);

                    if (GM.Player_P.player_HpNow != 0)
                    {
                        Addaforce(col.transform);
                        Player_hurt();
                        player.TakeDamage(ATK_f);
                    }

                    SE_pop();
                }
                else if(col.gameObject.tag == "Obstacle")
                {
                    Penetrate_Unit++;
                    Obstacle_ground_NoBodySprite();
                    col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;

                    SE_pop();
                }
            }
            else if(!action_one)
            {
                //穿透的設定 無特殊特效(無爆炸的) action_one 之後物件都不會有反應
                if (explosion == null) { action_one = true; }

                if (col.gameObject.tag == "Minions" || col.gameObject.tag == "Obstacle_M")
                {
                    flying_Object_touch(col.gameObject);

                    Minions minions = col.gameObject.GetComponent<Minions>();

                    if (col.GetComponent<Rigidbody2D>().gravityScale == 1)
                    {
                        Addaforce(col.transform);
                    }

                    if (Knockback_Time != 0) { minions.Knockback_Time = Knockback_Time; }
                    if (Dragging_Time != 0) { minions.Dragging_Time = Dragging_Time; }
                    if (Freez_Time != 0) { minions.Freez_Time = Freez_Time; }
                    if (Burning_Time != 0) { minions.Burning_Time = Burning_Time; }
                    if (Poisoning_Time != 0) { minions.Poisoning_Time = Poisoning_Time; }
                    if (Bleeding_Time != 0) { minions.Bleeding_Time = Bleeding_Time; }
                    if (Fire_LV != 0) { minions.Fire_LV = Fire_LV; }
                    if (Poison_LV != 0) { minions.Poison_LV = Poison_LV; }
                    if (Bleeding_LV != 0) { minions.Bleeding_LV = Bleeding_LV; }

                    minions.HP_f = minions.HP_f - ATK_f;//傷害層層疊加

                    SE_pop();
                }
                else if (col.gameObject.tag == "Player")
                {
                    PlayerControl player = col.gameObject.GetComponent<PlayerControl>();

                    flying_Object_touch(col.gameObject);

                    if (GM.Player_P.player_HpNow != 0)
                    {
                        Addaforce(col.transform);
                        Player_hurt();
                        player.TakeDamage(ATK_f);
                    }

                    SE_pop();
                }
                else if (col.gameObject.tag == "Obstacle")
                {
                    Obstacle_ground_NoBodySprite();
                    col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;

                    SE_pop();
                }
                else if (col.gameObject.tag == "ground")
                {
                    Obstacle_ground_NoBodySprite();

                    SE_pop();
                }
            }
        }
    }
    /// <summary>
    /// Leaving the trigger adds one more deltaTime step to the lifetime and can switch the object
    /// off the same way as OnTriggerStay2D.
    /// </summary>
    private void OnTriggerExit2D(Collider2D col)
    {
        FX_time += Time.deltaTime; //特效生成事件
        if (FX_time > ATK_Speed_f)
        {
            FX_time = 0;
            if (!auto_destroy)
            {
                gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Switches off directly, with no explosion, no sound and no pooled effect.
    /// </summary>
    void UseAnima_Off()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// The repeat-hit path for Target_Attack. It does not increment Penetrate_Unit, it treats
    /// Obstacle_M as an Obstacle rather than a Minion, and it calls SE_pop for any non-null object,
    /// whatever its tag.
    /// </summary>
    public void MeleeHp(GameObject col)
    {
        if(col != null)
        {
            if (col.gameObject.tag == "Minions")
            {
                flying_Object_touch(col);

                Minions minions = col.gameObject.GetComponent<Minions>();

                if (col.GetComponent<Rigidbody2D>().gravityScale == 1)
                {
                    Addaforce(col.transform);
                }
                if (Knockback_Time != 0) { minions.Knockback_Time = Knockback_Time; }
                if (Dragging_Time != 0) { minions.Dragging_Time = Dragging_Time; }
                if (Freez_Time != 0) { minions.Freez_Time = Freez_Time; }
                if (Burning_Time != 0) { minions.Burning_Time = Burning_Time; }
                if (Poisoning_Time != 0) { minions.Poisoning_Time = Poisoning_Time; }
                if (Bleeding_Time != 0) { minions.Bleeding_Time = Bleeding_Time; }
                if (Fire_LV != 0) { minions.Fire_LV = Fire_LV; }
                if (Poison_LV != 0) { minions.Poison_LV = Poison_LV; }
                if (Bleeding_LV != 0) { minions.Bleeding_LV = Bleeding_LV; }

                minions.HP_f = minions.HP_f - ATK_f;//傷害層層疊加
            }
            else if (col.gameObject.tag == "Player")
            {
                PlayerControl player = col.gameObject.GetComponent<PlayerControl>();

                flying_Object_touch(col);//子彈停住

                if (GM.Player_P.player_HpNow != 0)
                {
                    Addaforce(col.transform);
                    Player_hurt();
                    player.TakeDamage(ATK_f);
                }
            }
            else if (col.gameObject.tag == "Obstacle_M")
            {
                Obstacle_ground_NoBodySprite();
                col.gameObject.GetComponent<Obstacle>().HP_f -= ATK_f;
            }

            SE_pop();
        }
    }
    /// <summary>
    /// The player's status values are written to GameManager rather than to the PlayerControl
    /// component; a zero here leaves the current value unchanged.
    /// </summary>
    void Player_hurt()
    {
        if (Knockback_Time != 0) { GM.Knockback_Time = Knockback_Time; }
        if (Dragging_Time != 0) { GM.Dragging_Time = Dragging_Time; } //負面状態
        if (Freez_Time != 0) { GM.Freez_Time = Freez_Time; }
        if (Burning_Time != 0) { GM.Burning_Time = Burning_Time; }
        if (Poisoning_Time != 0) { GM.Poisoning_Time = Poisoning_Time; }
        if (Bleeding_Time != 0) { GM.Bleeding_Time = Bleeding_Time; }

        if (Fire_LV != 0) { GM.Fire_LV = Fire_LV; } //負面状態
        if (Poison_LV != 0) { GM.Poison_LV = Poison_LV; }
        if (Bleeding_LV != 0) { GM.Bleeding_LV = Bleeding_LV; }
    }
    /// <summary>
    /// Only five NO_int values play a sound, and each uses a fixed clip index; NO_int 402 reads
    /// SE_Clips[6], so that array needs at least 7 clips.
    /// </summary>
    void SE_pop()
    {
        if(SE_Clips != null)
        {
            if (NO_int == 101) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], Random_i); }// 卡比小刀
            else if(NO_int == 1) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], Random_i); }//索涅卡斧
            else if(NO_int == 5) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[5], Random_i); }//冰寡婦
            else if(NO_int == 27) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[1], Random_i); }//無毒
            else if(NO_int == 402) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[6], Random_i); }//愛麗絲劍
        }
    }
    /// <summary>
    /// Needs the target to have at least two children, because GetChild(1) is the parent for the
    /// spawned effect and for this object; it also needs explosion when touch_get_new_root is set.
    /// </summary>
    void flying_Object_touch(GameObject col)
    {
        if (touch_get_new_root)
        {
            if (Penetrate_Unit == Int_Penetrate)
            {
                gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;

                // Turning off simulation stops a Rigidbody2D object from falling or moving away
                // from the child it is now attached to.
                if (GetComponent<Rigidbody2D>() != null) { GetComponent<Rigidbody2D>().simulated = false; }//凍結不掉落
                if (GetComponent<Trajectory>() != null) { GetComponent<Trajectory>().enabled = false; }
                GetComponent<SpriteRenderer>().sortingLayerName = "Default"; // 圖層順序歸回預設圖層

                if (SEEK_right) // 右反挑
                {
                    // The hit effect is parented to the target, so it moves along with it.
                    GameObject hit_FX = Instantiate(explosion, new Vector2(transform.position.x + 1, transform.position.y), transform.rotation);
                    hit_FX.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;
                }
                else
                {
                    GameObject hit_FX = Instantiate(explosion, new Vector2(transform.position.x - 1, transform.position.y), transform.rotation);
                    hit_FX.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;
                }
                // With the collider off, the attached object gets no further contacts; OnDisable
                // turns it back on.
                GetComponent<BoxCollider2D>().enabled = false;
            }
            else
            {
                if (SEEK_right) // 右反挑
                {
                    GameObject hit_FX = Instantiate(explosion, new Vector2(transform.position.x + 1, transform.position.y), transform.rotation);
                    hit_FX.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;
                }
                else
                {
                    GameObject hit_FX = Instantiate(explosion, new Vector2(transform.position.x - 1, transform.position.y), transform.rotation);
                    hit_FX.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;
                }
            }
        }
        else
        {
            Obstacle_ground_NoBodySprite();
        }

        if (SE_Clips != null)
        {
            // These IDs play clip 7 on every touch, in addition to whatever SE_pop plays.
            if (NO_int == 9 || NO_int == 28 || NO_int == 29) // 地球小刀
            {
                AudioManager.Singleton.LocalPlayAudio(SE_Clips[7], Random_i);
            }
        }
    }
    /// <summary>
    /// Ends the object after a hit. Without auto_destroy, it goes through OnExplode or deactivates
    /// at once and may show a pooled effect; with auto_destroy, it destroys itself and spawns
    /// explosion at Target_Attack.
    /// </summary>
    void Obstacle_ground_NoBodySprite()
    {
        if (!auto_destroy)
        {
            if (explosion != null)
            {
                OnExplode();
            }
            else
            {
                gameObject.SetActive(false);//沒有爆炸FX時就直接關閉
                if(Use_Pool_FX)
                {
                    // Deactivating this object does not stop the method, so the pooled effect is
                    // still taken from the pool, placed at this position and given a random z
                    // rotation.
                    GameObject E_FX_one = BulletsPool.bulletsPoolInstance.GetPooled_E_Melee_One();
                    E_FX_one.SetActive(true);
                    E_FX_one.transform.position = gameObject.transform.position;
                    //旋轉方向
                    E_FX_one.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0f, 360f));
                }
            }
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the Instantiate below still runs.
            Destroy(gameObject);
            if (explosion != null)
            {
                Instantiate(explosion,Target_Attack.transform.position, Quaternion.identity);
            }
        }
    }
    /// <summary>
    /// The direction runs from this object's root to the target, plus one unit up, and is not
    /// normalized, so farther targets are pushed harder. A target 2 units to the right at the same
    /// height gives (2,1,0); with ATK_Force_f 100 the force is (200,100,0).
    /// </summary>
    void Addaforce(Transform AttackTarget)
    {
        Vector3 direction = AttackTarget.position - transform.root.transform.position + Vector3.up * 1;

        AttackTarget.GetComponent<Rigidbody2D>().AddForce(direction * ATK_Force_f);
    }
}
