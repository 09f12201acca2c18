/*
 * Holds a skull that, once touched, turns into a summoned minion scaled to the game's SkullReborn
 * level. Start caches the child parts (particles at index 0, body at 1, a colored part at 2) and
 * multiplies the stats once by the level factor. A trigger contact from the player with the skill
 * on, from a minion with NO_int 11, or from a WakeGrave starts a spawn coroutine facing that
 * toucher's direction. The coroutine checks the stage's minion cap, plays the reborn animation and
 * darkens the colored part. After the body turns inactive, it instantiates the minion and copies
 * the scaled stats into it.
 */
using System.Collections;
using UnityEngine;

public class SkullReborn : MonoBehaviour
{
    private GameManager GM;

    private PlayerControl player;

    private Animator anim;

    private GameObject body;

    private ParticleSystem Pop;

    [Tooltip("呼叫攻擊波.")]
    public GameObject[] minions;

    [HideInInspector]
    public int minionsIndex;

    //---------------- 骷髏野豬.
    [Header("****召喚物等級設定****")]
    [Tooltip("冒煙顏色(目前未設定).")]
    public int LV_int;

    /// <summary>
    /// Level multipliers: levels 1 to 3 all use 1.2, level 4 uses 1.4 and level 5 uses 1.6.
    /// </summary>
    private float LV_1x = 1.2f;

    private float LV_2x = 1.2f;

    private float LV_3x = 1.2f;

    private float LV_4x = 1.4f;

    private float LV_5x = 1.6f;

    [Tooltip("HP上線.")]
    public float HP_Max;
    [Tooltip("MP上線.")]
    public float MP_Max;
    [Tooltip("治療量.")]
    public float HEAL_f;
    [Tooltip("攻擊力.")]
    public float ATK_f;
    [Tooltip("攻擊力.")]
    public float ATK_Force_f;
    [Tooltip("移動速度.")]
    public float MOVE_f;

    /// <summary>
    /// Set once a spawn starts and never cleared here, so each skull spawns at most one minion.
    /// </summary>
    public bool RePop_one;

    /// <summary>
    /// Starts at 0 and is lowered by 0.1 just before use, so the minion is placed at z -0.1.
    /// </summary>
    private float pos_z;

    private Rigidbody2D R2D;

    #region 初始化.

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerControl>();

        Pop = transform.GetChild(0).GetComponent<ParticleSystem>();

        body = transform.GetChild(1).gameObject;

        UIManager.UI_instance.ColorPart(transform.GetChild(2).gameObject);

        anim = GetComponent<Animator>();

        R2D = GetComponent<Rigidbody2D>();

        // Stats get scaled once here, so a level 2 minion gets HP_Max times 1.2.
        Pop_LV();
    }

    /// <summary>
    /// Any SkullReborn_LV outside 1 to 5 leaves the stats as set in the Inspector; at level 5 an
    /// ATK_f of 10 becomes 16.
    /// </summary>
    private void Pop_LV()
    {
        if (GameManager.instance.SkullReborn_LV == 1)
        {
            HP_Max *= LV_1x;

            MP_Max *= LV_1x;

            HEAL_f *= LV_1x;

            ATK_f *= LV_1x;

            ATK_Force_f *= LV_1x;

            MOVE_f *= LV_1x;
        }
        else if (GameManager.instance.SkullReborn_LV == 2)
        {
            HP_Max *= LV_2x;

            MP_Max *= LV_2x;

            HEAL_f *= LV_2x;

            ATK_f *= LV_2x;

            ATK_Force_f *= LV_2x;

            MOVE_f *= LV_2x;
        }
        else if (GameManager.instance.SkullReborn_LV == 3)
        {
            HP_Max *= LV_3x;

            MP_Max *= LV_3x;

            HEAL_f *= LV_3x;

            ATK_f *= LV_3x;

            ATK_Force_f *= LV_3x;

            MOVE_f *= LV_3x;
        }
        else if (GameManager.instance.SkullReborn_LV == 4)
        {
            HP_Max *= LV_4x;

            MP_Max *= LV_4x;

            HEAL_f *= LV_4x;

            ATK_f *= LV_4x;

            ATK_Force_f *= LV_4x;

            MOVE_f *= LV_4x;
        }
        else if (GameManager.instance.SkullReborn_LV == 5)
        {
            HP_Max *= LV_5x;

            MP_Max *= LV_5x;

            HEAL_f *= LV_5x;

            ATK_f *= LV_5x;

            ATK_Force_f *= LV_5x;

            MOVE_f *= LV_5x;
        }
    }
    #endregion

    #region 技能召喚過程.

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "ground")
        {
            // Landing on ground freezes the body and removes gravity; this runs even after
            // RePop_one is set.
            R2D.constraints = RigidbodyConstraints2D.FreezeAll;

            R2D.gravityScale = 0;
        }

        if (RePop_one == false)
        {
            // An object has one tag, so at most one of these three checks passes per contact. The
            // GetComponent calls run only once the tag matches, because && stops early.
            if (GameManager.instance.SkullReborn == true && col.gameObject.tag == "Player")
            {
                if (col.gameObject.GetComponent<PlayerControl>().facingRight == true)
                {
                    StartCoroutine(Spawn_m_to_R());
                }
                else
                {
                    StartCoroutine(Spawn_m_to_L());
                }
            }

            if (col.gameObject.tag == "Minions" && col.gameObject.GetComponent<Minions>().NO_int == 11)
            {
                if (col.gameObject.GetComponent<Minions>().SEEK_left == false)
                {
                    StartCoroutine(Spawn_m_to_R());
                }
                else
                {
                    StartCoroutine(Spawn_m_to_L());
                }
            }

            if (col.gameObject.tag == "WakeGrave")
            {
                if (col.gameObject.GetComponent<Special_CallOfGlory>().facingRight == true)
                {
                    StartCoroutine(Spawn_m_to_R());
                }
                else
                {
                    StartCoroutine(Spawn_m_to_L());
                }
            }
        }
    }
    #endregion

    #region 標準化.
    IEnumerator ColorToBlack()
    {
        // Each pass subtracts 5/255, about 0.02, from r, g and b per frame; from white, r falls to
        // 0.2 in about 41 frames. All channels drop together, so the g and b loops often end at
        // once.
        while (transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color.r > 0.2f)
        {
            transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color -= new Color32(5, 5, 5, 0);

            yield return null;
        }

        while (transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color.g > 0.2f)
        {
            transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color -= new Color32(5, 5, 5, 0);

            yield return null;
        }

        while (transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color.b > 0.2f)
        {
            transform.GetChild(2).gameObject.GetComponent<SpriteRenderer>().color -= new Color32(5, 5, 5, 0);

            yield return null;
        }
    }
    #endregion

    IEnumerator Spawn_m_to_R()
    {
        // When the stage is full nothing happens and RePop_one stays false, so a later contact can
        // try again. StartCoroutine runs up to the first yield right away, so RePop_one is already
        // true before any further trigger event.
        if(GameManager.instance.minions_in_stage< GameManager.instance.minions_total)
        {
            RePop_one = true;
            anim.SetTrigger("Reborn");

            StartCoroutine(ColorToBlack());

            yield return new WaitForSeconds(2);

            Pop.Play();

            GetComponent<AudioSource>().Play();

            // Waits while the body child stays active; the minion appears only after something
            // else turns the body off.
            yield return new WaitWhile(() => body.gameObject.activeSelf == true);

            // Placed one unit above the skull with the skull's rotation; minionsIndex picks the
            // prefab from minions.
            Minions minion = Instantiate(minions[minionsIndex], new Vector3(transform.position.x,
                                        transform.position.y + 1, pos_z -= 0.1f),
                                        transform.rotation).GetComponent<Minions>();

            minion.LV_int = GameManager.instance.SkullReborn_LV;

            minion.HP_Max = HP_Max;

            minion.MP_Max = MP_Max;

            minion.HEAL_f = HEAL_f;

            minion.ATK_f = ATK_f;

            minion.ATK_Force_f = ATK_Force_f;

            minion.MOVE_f = MOVE_f;

            // Both counters are raised only after the minion exists.
            GameManager.instance.minions_in_stage += 1;

            GameManager.instance.HIDDEN_SkullReborn += 1;
        }
    }

    IEnumerator Spawn_m_to_L()
    {
        if (GameManager.instance.minions_in_stage < GameManager.instance.minions_total)
        {
            RePop_one = true;

            anim.SetTrigger("Reborn");

            StartCoroutine(ColorToBlack());

            yield return new WaitForSeconds(2);

            Pop.Play();

            GetComponent<AudioSource>().Play();

            yield return new WaitWhile(() => body.gameObject.activeSelf == true);

            Minions minion = Instantiate(minions[minionsIndex], new Vector3(transform.position.x,
                                        transform.position.y + 1, pos_z -= 0.1f),
                                        transform.rotation).GetComponent<Minions>();

            // The one difference from Spawn_m_to_R: the new minion is turned with Flip before its
            // stats are set.
            minion.Flip();

            minion.LV_int = GameManager.instance.SkullReborn_LV;

            minion.HP_Max = HP_Max;

            minion.MP_Max = MP_Max;

            minion.HEAL_f = HEAL_f;

            minion.ATK_f = ATK_f;

            minion.ATK_Force_f = ATK_Force_f;

            minion.MOVE_f = MOVE_f;

            GameManager.instance.minions_in_stage += 1;

            GameManager.instance.HIDDEN_SkullReborn += 1;
        }
    }
}
