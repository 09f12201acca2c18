using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The card cell, parent of one DragAndDropItem. in_ABCDE names the GameManager slot it shows:
/// "A" to "E" or "T_01" to "T_12".
/// </summary>
public class DragAndDropCell : MonoBehaviour, IDropHandler
{
    public string in_ABCDE;

    /// <summary>
    /// Writes the child card into the slot named by in_ABCDE through GameManager's own slot
    /// writers, sets Buff_A to Buff_E as the swap does, and refreshes the sprite. A pending X
    /// pick is kept.
    /// </summary>
    public void F_S()
    {
        GameManager GM = GameManager.instance;
        DragAndDropItem item = GetComponentInChildren<DragAndDropItem>();
        DragAndDropItem keepItem = GM.firstItem;
        string keepName = GM.second_in_ABCDE;

        GM.firstItem = item;
        GM.second_in_ABCDE = in_ABCDE;
        GM.first_T_01toT_12();
        GM.first_AtoE();
        GM.firstItem = keepItem;
        GM.second_in_ABCDE = keepName;

        if (in_ABCDE == "A") { GM.Buff_A = item.card_number != 0; }
        if (in_ABCDE == "B") { GM.Buff_B = item.card_number != 0; }
        if (in_ABCDE == "C") { GM.Buff_C = item.card_number != 0; }
        if (in_ABCDE == "D") { GM.Buff_D = item.card_number != 0; }
        if (in_ABCDE == "E") { GM.Buff_E = item.card_number != 0; }

        item.myimage.sprite = item.minions_NO[item.card_number];
    }

    void OnEnable()
    {
        DragAndDropItem.OnItemDragEndEvent += OnAnyItemDragEnd;
    }

    void OnDisable()
    {
        DragAndDropItem.OnItemDragEndEvent -= OnAnyItemDragEnd;
    }

    /// <summary>
    /// Any drag of this cell's card ends here, dropped on a cell or not: the card takes clicks again.
    /// </summary>
    void OnAnyItemDragEnd(DragAndDropItem item)
    {
        if (item.GetCell() == this)
        {
            item.MakeRaycast(true);
        }
    }

    /// <summary>
    /// Swaps the dragged card with this cell's card field by field, as the X/Y swap does, writes
    /// both slots and saves both files.
    /// </summary>
    public void OnDrop(PointerEventData eventData)
    {
        DragAndDropItem a = DragAndDropItem.draggedItem;
        DragAndDropItem b = GetComponentInChildren<DragAndDropItem>();
        if (a == null || b == null || DragAndDropItem.sourceCell == null)
        {
            return;
        }

        (a.card_number, b.card_number) = (b.card_number, a.card_number);
        (a.card_LV, b.card_LV) = (b.card_LV, a.card_LV);
        (a.card_HPmax, b.card_HPmax) = (b.card_HPmax, a.card_HPmax);
        (a.card_MPmax, b.card_MPmax) = (b.card_MPmax, a.card_MPmax);
        (a.card_HEAL_f, b.card_HEAL_f) = (b.card_HEAL_f, a.card_HEAL_f);
        (a.card_ATK, b.card_ATK) = (b.card_ATK, a.card_ATK);
        (a.card_ATK_Force_f, b.card_ATK_Force_f) = (b.card_ATK_Force_f, a.card_ATK_Force_f);
        (a.card_MOVE, b.card_MOVE) = (b.card_MOVE, a.card_MOVE);
        (a.card_MP_int, b.card_MP_int) = (b.card_MP_int, a.card_MP_int);
        (a.LvUpNeedSoul, b.LvUpNeedSoul) = (b.LvUpNeedSoul, a.LvUpNeedSoul);

        DragAndDropItem.sourceCell.F_S();
        F_S();
        GameManager.instance.CardDataSave();
        GameManager.instance.PlayerDataSave();
    }
}
