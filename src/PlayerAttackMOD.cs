/*
 * Switches on the skill objects for the equipped main-hand, off-hand and head skills when the
 * player spawns. Awake caches the managers and the parent's PlayerControl. Start first deactivates
 * every entry in SkillObject, and then TabSkill activates only the entries matching GameManager's
 * three skill slots. The order in Start matters: reversing it would leave everything off.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class PlayerAttackMOD : MonoBehaviour
{
    GameManager GM;
    UIManager UI_M;

    PlayerControl P_script;

    public GameObject[] SkillObject;

    //--------------------------------

    void Awake()
    {
        GM = GameManager.instance;
        UI_M = UIManager.UI_instance;
        // The PlayerControl is looked up on the direct parent, so this object must sit one level
        // below the player.
        P_script = gameObject.transform.parent.gameObject.GetComponent<PlayerControl>();
    }

    // Start is called before the first frame update
    void Start()
    {
        // Every entry must be assigned, or SetActive throws. GetLength(0) on this one-dimensional
        // array equals its Length.
        for (int i = 0; i < SkillObject.GetLength(0); i++)
        {
            SkillObject[i].SetActive(false);
        }

        // Runs after the loop so the equipped skills are the only ones left active.
        TabSkill();
    }

    // 開啟技能
    void TabSkill()
    {
        // 主手技能
        if (GM.MainHandSkill != GameManager.AttackSkill.None)
        {
            // Hand skills map to fixed indices 1 to 11 in the inspector array. Index 0 is never
            // activated here, and None or a skill not listed activates nothing.
            if (GM.MainHandSkill == GameManager.AttackSkill.RangedSlime)
            {
                SkillObject[1].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.MeleeClaw)
            {
                SkillObject[2].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.RangedFireball)
            {
                SkillObject[3].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.SpecialBatSplit)
            {
                SkillObject[4].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.RangedBarrier)
            {
                SkillObject[5].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.MeleeHeal)
            {
                SkillObject[6].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.RangedSwirl)
            {
                SkillObject[7].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.RangedCatapult)
            {
                SkillObject[8].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.MeleeWindBlade)
            {
                SkillObject[9].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.Ranged7DeadlySins)
            {
                SkillObject[10].SetActive(true);
            }
            else if (GM.MainHandSkill == GameManager.AttackSkill.SpecialCallOfGlory)
            {
                SkillObject[11].SetActive(true);
            }
        }

        // 副手技能
        if (GM.OffHandSkill != GameManager.AttackSkill.None)
        {
            // Uses the same index table as the main hand, so when both hands hold the same skill
            // one shared object is activated. The skill scripts shown here handle both slots from
            // that one object.
            if (GM.OffHandSkill == GameManager.AttackSkill.RangedSlime)
            {
                SkillObject[1].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.MeleeClaw)
            {
                SkillObject[2].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.RangedFireball)
            {
                SkillObject[3].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.SpecialBatSplit)
            {
                SkillObject[4].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.RangedBarrier)
            {
                SkillObject[5].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.MeleeHeal)
            {
                SkillObject[6].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.RangedSwirl)
            {
                SkillObject[7].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.RangedCatapult)
            {
                SkillObject[8].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.MeleeWindBlade)
            {
                SkillObject[9].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.Ranged7DeadlySins)
            {
                SkillObject[10].SetActive(true);
            }
            else if (GM.OffHandSkill == GameManager.AttackSkill.SpecialCallOfGlory)
            {
                SkillObject[11].SetActive(true);
            }
        }

        // 頭部技能
        if (GM.HeadSkill != GameManager.AttackSkill.None)
        {
            // Head skills use indices 13 to 17, so the array needs at least 18 entries whenever
            // AoeBlackHole is equipped. Index 12 is never set here.
            if (GM.HeadSkill == GameManager.AttackSkill.AoePoisonGas)
            {
                SkillObject[13].SetActive(true);
            }
            else if (GM.HeadSkill == GameManager.AttackSkill.AoeEyeLaser)
            {
                SkillObject[14].SetActive(true);
            }
            else if (GM.HeadSkill == GameManager.AttackSkill.AoeBlackHolyLight)
            {
                SkillObject[15].SetActive(true);
            }
            else if (GM.HeadSkill == GameManager.AttackSkill.AoeMeteor)
            {
                SkillObject[16].SetActive(true);
            }
            else if (GM.HeadSkill == GameManager.AttackSkill.AoeBlackHole)
            {
                SkillObject[17].SetActive(true);
            }
        }
    }
}
