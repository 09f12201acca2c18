/*
 * An effect object that applies HEAL_f to enemies' HP_f and shows a heal number, or, with
 * Infection set, subtracts it and shows a poisoning number instead. It applies the effect to
 * Target_Heal each time it is enabled, and again whenever Target_Heal touches its trigger. Other
 * objects tagged "Enemy" are affected on every contact when Zone_Heal is set, or else only the
 * first one while Heal_one is still false. Update switches it off once ATK_Speed_f seconds have
 * passed.
 */
using UnityEngine;

public class Enemy_Heal : MonoBehaviour
{
    public int NO_int; // 怪物專屬ID

    /// <summary>
    /// Turns every path from healing into damage: HP_f goes down by HEAL_f and the poisoning number
    /// is shown instead of the heal number.
    /// </summary>
    public bool Infection;
    public bool Zone_Heal;//是否為區域型回血
    public bool Heal_one;//是否為單次性回復

    //音效
    public AudioClip[] SE_Clips;//0.

    public float HEAL_f;//回血量
    public float ATK_Speed_f;//時間
    public GameObject Target_Heal;

    private float FX_time;
    void Start()
    {
        UIManager.UI_instance.ColorPart(gameObject);
    }
    /// <summary>
    /// Each enable, the first one too, heals Target_Heal once (the caller sets it before showing the
    /// effect) and restarts the effect's timer.
    /// </summary>
    private void OnEnable()
    {
        healHp(Target_Heal);
        FX_time = 0;
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        // The sound plays on every trigger contact, before any tag or target check, with a fixed
        // second argument of 13.
        if(SE_Clips != null && SE_Clips.Length > 0)
        {
            AudioManager.Singleton.LocalPlayAudio(SE_Clips[0],13);
        }

        // Target_Heal was already affected in OnEnable, so touching the trigger applies HEAL_f to
        // it a second time in the same activation.
        if (Target_Heal == col.gameObject)
        {
            healHp(Target_Heal);
        }
        else
        {
            if(Zone_Heal)
            {
                Enemy enemy = col.gameObject.GetComponent<Enemy>();
                if(col.gameObject.tag == "Enemy")
                {
                    if (Infection == false)
                    {
                        // Only healing is skipped when the enemy's HP_heal is 0; the Infection
                        // branch below subtracts HP with no such check.
                        if (enemy.HP_heal != 0)
                        {
                            enemy.HP_f += HEAL_f;
                            enemy.heal_Obj.HUD_heal(HEAL_f);
                        }
                    }
                    else
                    {
                        enemy.HP_f -= HEAL_f;
                        enemy.hurt_Obj.HUD_Poisoning(HEAL_f);
                    }
                }
            }
            else if(!Heal_one)
            {
                // Only an enemy uses up the single heal.
                Enemy enemy = col.gameObject.GetComponent<Enemy>();
                if (col.gameObject.tag == "Enemy")
                {
                    // Set before the effect is applied, so later contacts skip this branch;
                    // nothing in this class clears it again.
                    Heal_one = true;
                    if (Infection == false)
                    {
                        if (enemy.HP_heal != 0)
                        {
                            enemy.HP_f += HEAL_f;
                            enemy.heal_Obj.HUD_heal(HEAL_f);
                        }
                    }
                    else
                    {
                        enemy.HP_f -= HEAL_f;
                        enemy.hurt_Obj.HUD_Poisoning(HEAL_f);
                    }
                }
            }
        }
    }
    private void Update()
    {
        // Time accumulates every frame, so the object deactivates once ATK_Speed_f has passed.
        FX_time += Time.deltaTime; //攻擊特效生成時間
        if (FX_time > ATK_Speed_f)
        {
            FX_time = 0;
            gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Unlike the trigger paths, this checks neither the tag nor HP_heal; a null target does
    /// nothing.
    /// </summary>
    public void healHp(GameObject heal_target)
    {
        if(heal_target != null)
        {
            Enemy enemy = heal_target.GetComponent<Enemy>();
            if (Infection == false)
            {
                enemy.HP_f += HEAL_f;
                enemy.heal_Obj.HUD_heal(HEAL_f);
            }
            else
            {
                enemy.HP_f -= HEAL_f;
                enemy.hurt_Obj.HUD_Poisoning(HEAL_f);
            }
        }
    }
}
