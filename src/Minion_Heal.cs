using UnityEngine;

/// <summary>
/// A heal or poison effect on minions. It heals Target_Heal every time it is enabled, then acts on
/// minions that touch its trigger.
/// </summary>
public class Minion_Heal : MonoBehaviour
{
    public int NO_int;
    public bool Infection, Zone_Heal, Heal_one;
    public AudioClip[] SE_Clips;
    public float HEAL_f, ATK_Speed_f;
    public GameObject Target_Heal;
    float FX_time;
    /// <summary>
    /// OnEnable runs on the first activation too, so it alone heals Target_Heal as the effect shows,
    /// and restarts the effect's timer.
    /// </summary>
    void OnEnable() { healHp(Target_Heal); FX_time = 0; }
    void OnTriggerEnter2D(Collider2D col)
    {
        // An unset or empty array plays nothing.
        if (SE_Clips != null && SE_Clips.Length > 0)
        {
            AudioManager.Singleton.LocalPlayAudio(SE_Clips[0], 6);
        }

        if (Target_Heal == col.gameObject)//預設收到的Target
        {
            healHp(Target_Heal);
            return;
        }

        if (Zone_Heal)
        {
            // GetComponent runs before the tag check. Only objects tagged "Minions" are then used,
            // and they must have a Minions component.
            Minions minion = col.gameObject.GetComponent<Minions>();
            if (col.gameObject.tag == "Minions")
            {
                if (Infection == false)
                {
                    // A minion whose HP_heal is 0 takes no healing, but poison still applies to
                    // it.
                    if (minion.HP_heal != 0)
                    {
                        minion.HP_f += HEAL_f;
                        minion.heal_Obj.HUD_heal(HEAL_f);
                    }
                }
                else
                {
                    minion.HP_f -= HEAL_f;
                    minion.hurt_Obj.HUD_Poisoning(HEAL_f);
                }
            }
        }
        else//只限第一次
        {
            // Heal_one is never reset here, so a non-zone effect affects only the first collider,
            // whatever its tag.
            if (Heal_one == false)
            {
                Heal_one = true;
                Minions minion = col.gameObject.GetComponent<Minions>();
                if (col.gameObject.tag == "Minions")
                {
                    if (Infection == false)
                    {
                        if (minion.HP_heal != 0)
                        {
                            minion.HP_f += HEAL_f;
                            minion.heal_Obj.HUD_heal(HEAL_f);
                        }
                    }
                    else
                    {
                        minion.HP_f -= HEAL_f;
                        minion.hurt_Obj.HUD_Poisoning(HEAL_f);
                    }
                }
            }
        }
    }
    void Update()
    {
        // Time builds up every frame, so the effect deactivates once ATK_Speed_f has passed.
        FX_time += Time.deltaTime;
        if (FX_time > ATK_Speed_f)
        {
            FX_time = 0;
            this.gameObject.SetActive(false);
        }
    }
    public void healHp(GameObject heal_target)
    {
        if (heal_target != null)
        {
            heal_target.GetComponent<Minions>().HP_f += HEAL_f;
            heal_target.GetComponent<Minions>().heal_Obj.HUD_heal(HEAL_f);
        }
    }
}
