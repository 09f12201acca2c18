/*
 * Applies a minion's attack hitbox or projectile to enemies. On trigger contact with "Enemy" or
 * "Obstacle_E" objects, it subtracts ATK_f, copies any non-zero status timers and levels onto the
 * Enemy, pushes bodies whose gravity is 1, and plays a sound chosen by NO_int. In zone mode it
 * keeps hitting while overlapping and counts penetrations. Otherwise it hits once, then explodes,
 * sticks to the target's second child or spawns a pooled effect. Objects are normally deactivated
 * rather than destroyed, and OnDisable resets the shared latch, counter and physics so the next
 * activation starts fresh. With auto_destroy set, the object is destroyed instead.
 */
using UnityEngine;

public class Minion_Melee : MonoBehaviour
{
    public int NO_int;
    /// <summary>
    /// Minimum gap, in seconds, between two zone hits in OnTriggerStay2D.
    /// </summary>
    float NotContinuous_time = 0.5f;
    public AudioClip[] SE_Clips;
    [HideInInspector]
    public bool SEEK_left;
    [HideInInspector]
    public float ATK_f, ATK_Speed_f, ATK_Force_f;
    public float Knockback_Time, Dragging_Time, Freez_Time, Burning_Time, Poisoning_Time, Bleeding_Time;
    public int Fire_LV, Poison_LV, Bleeding_LV;
    public GameObject explosion, Target_Attack;
    /// <summary>
    /// touch_get_new_root makes hits attach effects to the target. auto_destroy swaps deactivation
    /// for destruction after four seconds. Use_Pool_FX spawns a pooled effect when there is no
    /// explosion.
    /// </summary>
    public bool Zone_Attack, touch_get_new_root, auto_destroy, Use_Pool_FX;
    /// <summary>
    /// Number of zone hits at which the object sticks to its target. It is compared by equality
    /// against Penetrate_Unit.
    /// </summary>
    public int Int_Penetrate;
    /// <summary>
    /// Latch that allows one explosion, or one non-zone hit, per activation. OnDisable clears it.
    /// </summary>
    bool action_one;
    float FX_time, HourMeter;
    int Random_i, Random_a, Penetrate_Unit;

    void Start()
    {
        // Start runs once per object lifetime, not once per activation, so reused objects keep
        // these random values.
        if (auto_destroy) { Destroy(this.gameObject, 4f); }
        // The integer overload excludes the maximum, so this gives 1 to 11 as LocalPlayAudio's
        // second argument.
        Random_i = Random.Range(1, 12);
        Random_a = Random.Range(1, SE_Clips.Length);
    }
    private void OnDisable()
    {
        action_one = false; Penetrate_Unit = 0;
        // Restores the collider and physics that flying_Object_touch may have switched off, ready
        // for reuse.
        GetComponent<BoxCollider2D>().enabled = true;
        if (GetComponent<Rigidbody2D>() != null) { GetComponent<Rigidbody2D>().gravityScale = 0; GetComponent<Rigidbody2D>().simulated = true; }
        if (GetComponent<Trajectory>() != null) { GetComponent<Trajectory>().enabled = true; }
    }
    void OnExplode()
    {
        if (action_one == false)
        {
            action_one = true;
            // Random whole-degree rotation from 0 to 359 for the spawned explosion.
            var rot = Quaternion.Euler(0f, 0f, Random.Range(0, 360));
            if (Target_Attack == null)
            {
                Instantiate(explosion, transform.position, Quaternion.identity);
            }
            else
            {
                if (touch_get_new_root) { Instantiate(explosion, Target_Attack.transform.position, rot); }
                else { Instantiate(explosion, transform.position, rot); }
            }
        }
        // Deactivates on every call, even after the latch has stopped a second explosion.
        this.gameObject.SetActive(false);
    }
    void OnTriggerStay2D(Collider2D col)
    {
        // FX_time advances only while something stays in the trigger, so ATK_Speed_f measures
        // contact time rather than lifetime.
        FX_time += Time.deltaTime;
        if (FX_time > ATK_Speed_f)
        {
            FX_time = 0;
            if (!auto_destroy) { this.gameObject.SetActive(false); }
        }

        HourMeter += Time.deltaTime;
        // Zone damage repeats each time HourMeter passes 0.5 s. HourMeter resets only after a hit
        // on an enemy.
        if (Zone_Attack && HourMeter > NotContinuous_time)
        {
            if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Obstacle_E")
            {
                Enemy enemy = col.gameObject.GetComponent<Enemy>();
                // Only bodies whose gravityScale is exactly 1 are pushed.
                if (col.gameObject.GetComponent<Rigidbody2D>().gravityScale == 1) { Addaforce(col.transform); }
                enemy.Knockback_Time = Knockback_Time;
                enemy.HP_f -= ATK_f;
                HourMeter = 0;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D col)//物理觸發
    {
        // A second entry by the remembered target deals damage through MinusHp, without raising
        // Penetrate_Unit.
        if (Target_Attack == col.gameObject)
        {
            MinusHp(Target_Attack);
            return;
        }
        Target_Attack = col.gameObject;

        if (Zone_Attack)
        {
            if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Obstacle_E")
            {
                // With Int_Penetrate 2, the first enemy only gets an effect attached. The second
                // makes the object stick, and later hits no longer match.
                Penetrate_Unit += 1;
                flying_Object_touch(col.gameObject);
                Enemy enemy = col.gameObject.GetComponent<Enemy>();
                if (col.gameObject.GetComponent<Rigidbody2D>().gravityScale == 1) { Addaforce(col.transform); }
                enemy.HP_f -= ATK_f;
                // A zero field leaves the enemy's current value untouched instead of clearing it.
                if (Knockback_Time != 0) { enemy.Knockback_Time = Knockback_Time; }
                if (Dragging_Time != 0) { enemy.Dragging_Time = Dragging_Time; }
                if (Freez_Time != 0) { enemy.Freez_Time = Freez_Time; }
                if (Burning_Time != 0) { enemy.Burning_Time = Burning_Time; }
                if (Poisoning_Time != 0) { enemy.Poisoning_Time = Poisoning_Time; }
                if (Bleeding_Time != 0) { enemy.Bleeding_Time = Bleeding_Time; }
                if (Fire_LV != 0) { enemy.Fire_LV = Fire_LV; }
                if (Poison_LV != 0) { enemy.Poison_LV = Poison_LV; }
                if (Bleeding_LV != 0) { enemy.Bleeding_LV = Bleeding_LV; }
                // For type 12, an enemy whose SEEK_right equals this object's SEEK_left is
                // flipped.
                if (NO_int == 12 && SEEK_left == enemy.SEEK_right) { enemy.Flip(); }
                SE_pop();
                return;
            }
        }
        else
        {
            if (action_one == false)
            {
                // Without an explosion, the latch closes on the first entry of any tag, so only
                // that one contact can hit. With an explosion, OnExplode closes it.
                if (explosion == null) { action_one = true; }
                if (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Obstacle_E")
                {
                    flying_Object_touch(col.gameObject);
                    Enemy enemy = col.gameObject.GetComponent<Enemy>();
                    if (col.gameObject.GetComponent<Rigidbody2D>().gravityScale == 1) { Addaforce(col.transform); }
                    enemy.HP_f -= ATK_f;
                    if (Knockback_Time != 0) { enemy.Knockback_Time = Knockback_Time; }
                    if (Dragging_Time != 0) { enemy.Dragging_Time = Dragging_Time; }
                    if (Freez_Time != 0) { enemy.Freez_Time = Freez_Time; }
                    if (Burning_Time != 0) { enemy.Burning_Time = Burning_Time; }
                    if (Poisoning_Time != 0) { enemy.Poisoning_Time = Poisoning_Time; }
                    if (Bleeding_Time != 0) { enemy.Bleeding_Time = Bleeding_Time; }
                    if (Fire_LV != 0) { enemy.Fire_LV = Fire_LV; }
                    if (Poison_LV != 0) { enemy.Poison_LV = Poison_LV; }
                    if (Bleeding_LV != 0) { enemy.Bleeding_LV = Bleeding_LV; }
                    if (NO_int == 12 && SEEK_left == enemy.SEEK_right) { enemy.Flip(); }
                    SE_pop();
                    return;
                }

                if (col.gameObject.tag == "ground")///ground
                {
                    Obstacle_ground_NoBodySprite();
                    SE_pop();
                }
            }
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        FX_time += Time.deltaTime;
        if (FX_time > ATK_Speed_f)
        {
            FX_time = 0;
            if (!auto_destroy) { this.gameObject.SetActive(false); }
        }
    }
    void UseAnima_Off() { this.gameObject.SetActive(false); }
    public void MinusHp(GameObject col)
    {
        if (col != null)
        {
            if (col.tag == "Enemy" || col.tag == "Obstacle_E")
            {
                Enemy enemy = col.gameObject.GetComponent<Enemy>();
                if (col.GetComponent<Rigidbody2D>().gravityScale == 1) { Addaforce(col.transform); }
                if (Knockback_Time != 0) { enemy.Knockback_Time = Knockback_Time; }
                if (Dragging_Time != 0) { enemy.Dragging_Time = Dragging_Time; }
                if (Freez_Time != 0) { enemy.Freez_Time = Freez_Time; }
                if (Burning_Time != 0) { enemy.Burning_Time = Burning_Time; }
                if (Poisoning_Time != 0) { enemy.Poisoning_Time = Poisoning_Time; }
                if (Bleeding_Time != 0) { enemy.Bleeding_Time = Bleeding_Time; }
                if (Fire_LV != 0) { enemy.Fire_LV = Fire_LV; }
                if (Poison_LV != 0) { enemy.Poison_LV = Poison_LV; }
                if (Bleeding_LV != 0) { enemy.Bleeding_LV = Bleeding_LV; }
                enemy.HP_f -= ATK_f;
                if (NO_int == 12 && SEEK_left == enemy.SEEK_right) { enemy.Flip(); }
                flying_Object_touch(col);
            }
            SE_pop();
        }
    }
    /// <summary>
    /// Picks a clip by NO_int. SE_Clips must reach index 8 for types 3 and 8. NO_int 10 and other
    /// unlisted values, or an empty array, play nothing.
    /// </summary>
    void SE_pop()//音效
    {
        if (SE_Clips != null && SE_Clips.Length > 0)
        {
            //1:"拳拳到肉聲" 
            if (NO_int == 1) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], Random_i); }
            //2:"拳拳到肉聲" 4:"刀砍耳朵" 
            else if (NO_int == 2 || NO_int == 6) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[2], Random_i); }
            //"爆炸"
            else if (NO_int == 3 || NO_int == 8) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[8], Random_i); }
            //刀刀到肉 5:"劍砍耳朵"
            else if (NO_int == 4 || NO_int == 7) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[1], Random_i); }
            //子彈打到敵
            else if (NO_int == 5) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[7], Random_i); }
            //冰錐音效 12:發射火球
            else if (NO_int == 9 || NO_int == 12) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[5], Random_i); }
            //回旋鏢
            else if (NO_int == 11) { AudioManager.Singleton.LocalPlayAudio(SE_Clips[6], Random_i); }
        }
    }
    void flying_Object_touch(GameObject col)
    {
        if (touch_get_new_root)
        {
            // Outside zone mode Penetrate_Unit stays 0, so an Int_Penetrate of 0 sticks on the
            // first hit.
            if (Penetrate_Unit == Int_Penetrate)
            {
                // Parents this object to the target's second child so it moves with it. The target
                // needs at least two children.
                this.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;///跟骨架連動
                // Disabling simulation and the trajectory stops the stuck object from moving on
                // its own. OnDisable turns both back on.
                if (GetComponent<Rigidbody2D>() != null) { GetComponent<Rigidbody2D>().simulated = false; }
                if (GetComponent<Trajectory>() != null) { GetComponent<Trajectory>().enabled = false; }
                GetComponent<SpriteRenderer>().sortingLayerName = "Default";
                if (SEEK_left)
                {
                    // The explosion is placed one unit to the left or right, by facing, and
                    // parented to the same child.
                    var Bless = Instantiate(explosion, new Vector2(this.transform.position.x - 1, this.transform.position.y), transform.rotation);
                    Bless.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;
                }
                else
                {
                    var Bless = Instantiate(explosion, new Vector2(this.transform.position.x + 1, this.transform.position.y), transform.rotation);
                    Bless.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;
                }
            }
            else
            {
                if (SEEK_left)
                {
                    var Bless = Instantiate(explosion, new Vector2(this.transform.position.x - 1, this.transform.position.y), transform.rotation);
                    Bless.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;
                }
                else
                {
                    var Bless = Instantiate(explosion, new Vector2(this.transform.position.x + 1, this.transform.position.y), transform.rotation);
                    Bless.gameObject.transform.parent = col.transform.GetChild(1).gameObject.transform;
                }
            }
        }
        else
        {
            Obstacle_ground_NoBodySprite();
        }
    }
    void Obstacle_ground_NoBodySprite()
    {
        // Without auto_destroy, an explosion takes priority and ends here through OnExplode, which
        // deactivates this object.
        if (!auto_destroy)
        {
            if (explosion != null)
            {
                OnExplode();
                return;
            }

            if (Use_Pool_FX)
            {
                // Without an explosion, a pooled effect appears at this position with a random
                // rotation. This object itself stays active.
                var Col_obj = BulletsPool.bulletsPoolInstance.GetPooled_M_Melee_One();
                Col_obj.SetActive(true);
                Col_obj.transform.position = this.gameObject.transform.position;
                Col_obj.transform.eulerAngles = new Vector3(0, 0, Random.Range(0f, 360f));
            }
        }
        else
        {
            // Destroy takes effect after this frame, so Target_Attack can still be read below. It
            // must be set when an explosion is given.
            Destroy(this.gameObject);
            if (explosion != null) { Instantiate(explosion, Target_Attack.transform.position, Quaternion.identity); }
        }
    }
    void Addaforce(Transform AttackTarget)
    {
        // The push follows the line from this object to the target and grows with distance. An
        // offset of (2, 0) with ATK_Force_f 10 adds a force of (20, 0).
        Vector3 Direction = AttackTarget.position - transform.position;
        AttackTarget.GetComponent<Rigidbody2D>().AddForce(new Vector2(Direction.x, Direction.y) * ATK_Force_f);
    }
}
