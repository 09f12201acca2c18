/*
 * Turns a dropped pickup into an effect on the player. When a collider tagged "Player" enters the
 * trigger, it plays a clip and adds health, mana or souls to GameManager.instance.Player_P, or
 * sets one crystal flag, then destroys the whole root object. A crystal whose flag is already set
 * removes itself in Start, so each crystal can be collected only once. Touching "ground" pins the
 * root body where it landed.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class LootItem : MonoBehaviour
{

    private GameManager GM;
    /// <summary>
    /// Indexed by item type, from 1 for HpItem to 6 for CrystalItem, so the array needs at least
    /// seven entries. Entry 0 is never played here.
    /// </summary>
    public AudioClip[] pickupClip;

    public enum ItemType
    {
        None,
        HpItem,
        MpItem,
        HpMpItem,
        MeatItem,
        SoulItem,
        CrystalItem,
    }

    public ItemType LootItemType;
    /// <summary>
    /// Selects which of the seven crystal flags this item sets, from 1 to 7. Any other value sets
    /// no flag but still adds souls.
    /// </summary>
    public int CrystalItem_i;
    /// <summary>
    /// Taken from the root object rather than this one, because the root is what falls and what
    /// gets destroyed.
    /// </summary>
    Rigidbody2D R2D;

    void Awake()
    {
        GM = GameManager.instance;
        R2D = this.transform.root.gameObject.GetComponent<Rigidbody2D>();
        if (LootItemType == ItemType.MeatItem)
        {
            UIManager.UI_instance.ColorPart(this.transform.root.gameObject);
        }
    }
    void Start()
    {
        // Start runs after every Awake, so GM is already cached here.
        if (LootItemType == ItemType.CrystalItem)
        {
            if ((CrystalItem_i == 1 && GM.HIDDEN_Crystal_01_Red ||
             CrystalItem_i == 2 && GM.HIDDEN_Crystal_02_Orange ||
              CrystalItem_i == 3 && GM.HIDDEN_Crystal_03_Yellow ||
               CrystalItem_i == 4 && GM.HIDDEN_Crystal_04_Green ||
                CrystalItem_i == 5 && GM.HIDDEN_Crystal_05_Blue ||
                 CrystalItem_i == 6 && GM.HIDDEN_Crystal_06_Indigo ||
                  CrystalItem_i == 7 && GM.HIDDEN_Crystal_07_Violet
             ))
            {
                Destroy(this.transform.root.gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Freezing position and rotation and dropping gravity to zero leaves the item resting
        // where it first touched ground.
        if (other.gameObject.tag == "ground")
        {
            R2D.constraints = RigidbodyConstraints2D.FreezeAll;
            R2D.gravityScale = 0;
        }

        if (other.gameObject.tag == "Player")
        {
            // Amounts scale with GM.ItemEffect. With ItemEffect 1.5, an HP item adds 75 HP and
            // shows 75 in the heal HUD. Type None adds nothing, but the item is still destroyed
            // below.
            if (LootItemType == ItemType.HpItem)
            {
                AudioManager.Singleton.LocalPlayAudio(pickupClip[1], 0);
                GameManager.instance.Player_P.player_HpNow += 50f * GM.ItemEffect;
                other.gameObject.GetComponentInChildren<heal_Canvas>().HUD_heal(50f * GM.ItemEffect);
            }
            else if (LootItemType == ItemType.MpItem)
            {
                AudioManager.Singleton.LocalPlayAudio(pickupClip[2], 0);
                GameManager.instance.Player_P.player_MpNow += 50f * GM.ItemEffect;
                other.gameObject.GetComponentInChildren<heal_Canvas>().HUD_mana(50f * GM.ItemEffect);
            }
            else if (LootItemType == ItemType.HpMpItem)
            {
                AudioManager.Singleton.LocalPlayAudio(pickupClip[3], 0);
                GameManager.instance.Player_P.player_HpNow += 30f * GM.ItemEffect;
                GameManager.instance.Player_P.player_MpNow += 30f * GM.ItemEffect;
                other.gameObject.GetComponentInChildren<heal_Canvas>().HUD_HealMana(30f * GM.ItemEffect);
            }
            else if (LootItemType == ItemType.MeatItem)
            {
                AudioManager.Singleton.LocalPlayAudio(pickupClip[4], 0);
                GameManager.instance.Player_P.player_HpNow += 100f * GM.ItemEffect;
                other.gameObject.GetComponentInChildren<heal_Canvas>().HUD_heal(100f * GM.ItemEffect);
            }
            else if (LootItemType == ItemType.SoulItem)
            {
                AudioManager.Singleton.LocalPlayAudio(pickupClip[5], 0);
                // Adds only while the count is at most 999, so 999 becomes 1000 and then stops
                // growing from soul pickups.
                if (GameManager.instance.Player_P.SoulCount <= 999)
                {
                    GameManager.instance.Player_P.SoulCount += 1;
                }
            }
            else if (LootItemType == ItemType.CrystalItem)///分門別類
            {
                AudioManager.Singleton.LocalPlayAudio(pickupClip[6], 0);
                if (CrystalItem_i == 1)
                {
                    GameManager.instance.HIDDEN_Crystal_01_Red = true;
                }
                else if (CrystalItem_i == 2)
                {
                    GameManager.instance.HIDDEN_Crystal_02_Orange = true;
                }
                else if (CrystalItem_i == 3)
                {
                    GameManager.instance.HIDDEN_Crystal_03_Yellow = true;
                }
                else if (CrystalItem_i == 4)
                {
                    GameManager.instance.HIDDEN_Crystal_04_Green = true;
                }
                else if (CrystalItem_i == 5)
                {
                    GameManager.instance.HIDDEN_Crystal_05_Blue = true;
                }
                else if (CrystalItem_i == 6)
                {
                    GameManager.instance.HIDDEN_Crystal_06_Indigo = true;
                }
                else if (CrystalItem_i == 7)
                {
                    GameManager.instance.HIDDEN_Crystal_07_Violet = true;
                }

                // Uses the same check as soul pickups, but adds 100, so a count of 950 becomes
                // 1050.
                if (GameManager.instance.Player_P.SoulCount <= 999)
                {
                    GameManager.instance.Player_P.SoulCount += 100;
                }
            }

            // Destroying the root removes the pickup, its body and any sibling parts together,
            // whichever type was touched.
            Destroy(this.transform.root.gameObject);
        }
    }
}
