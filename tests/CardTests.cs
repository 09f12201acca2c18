/*
 * Card tests that start from CardScene.ReadySpace, which writes a save from the given lambda,
 * restarts from it and enters the ready space. Cards are moved in two ways: by selecting a slot's
 * holder and pressing X (mark one card), Y (mark another) and then Z (swap them), or by a
 * PointerHost drag from one card onto another. The tests then read DragAndDropItem fields,
 * GameManager's per-slot and buff fields, the buff text and the save files. DeleteSaves before an
 * action and AssertSaved after it show that the action itself wrote the saves, and
 * CardScene.Restart then shows the files hold the new layout.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Jobs 21 (swap cards), 22 (drag and drop cards) and 23 (card buffs) in the ready space.
public class CardTests
{
    // Selects a card's holder (as the pad or mouse does) and presses a key for one frame.
    static void Press(string slot, KeyCode key)
    {
        // The key acts on whatever is selected when the frame runs, so the holder is selected
        // first.
        EventSystem.current.SetSelectedGameObject(CardScene.Holder(slot));
        Input.TapKey(key);
        Engine.Frame();
    }

    static void DeleteSaves()
    {
        // File.Delete does not throw if a file is already missing, so this is safe to call more
        // than once.
        File.Delete(Path.Combine(Application.persistentDataPath, "card_data.txt"));
        File.Delete(Path.Combine(Application.persistentDataPath, "player_data.txt"));
    }

    static void AssertSaved()
    {
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "card_data.txt")));
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "player_data.txt")));
    }

    [Fact]
    public void Swap_XAndYMarkTwoCardsAndZSwapsThemIntoTheirSlotsAndSaves()
    {
        // Each test sets the TopCard or DownCard flag paired with every slot it uses: TopCard[0]
        // with T_01, DownCard[0] with A. Card 3 at level 1 goes into T_01.
        var gm = CardScene.ReadySpace(g => { g.TopCard[0] = g.DownCard[0] = true; Scenes.PutCard(g, "T_01", 3, 1); });
        DragAndDropItem t01 = CardScene.Card("T_01"), a = CardScene.Card("A");

        Press("T_01", KeyCode.X);
        Press("A", KeyCode.Y);
        Assert.True(t01.use_X && a.use_Y && t01.image_X_Y.sprite == t01.sprite_X && a.image_X_Y.sprite == a.sprite_Y);
        // With the saves deleted here, the files AssertSaved finds afterwards can only come from
        // the Z swap.
        DeleteSaves();
        Press("A", KeyCode.Z);

        // T_01 now holds the empty card 0, and A holds card 3 at level 1 with an attack of 10.
        Assert.Equal((0, 3, 1, 10f), (t01.card_number, a.card_number, a.card_LV, a.card_ATK));
        Assert.Same(a.minions_NO[3], a.myimage.sprite);
        // GameManager mirrors slot A in its Buff_A fields and holds 0 in T_01_NO.
        Assert.Equal((true, 3, 1, 10f, 0), (gm.Buff_A, gm.Buff_A_NO, gm.Buff_A_LV, gm.Buff_A_ATK, gm.T_01_NO));
        Assert.False(t01.use_X || a.use_Y);
        Assert.Null(gm.X_obj);
        Assert.True(CardScene.Holder("T_01").GetComponent<AudioSource>().isPlaying);   // the swap sound
        AssertSaved();
        Assert.Empty(Engine.Exceptions);
        // A new session reads the files back: the card in A and the empty T_01 survive.
        var saved = CardScene.Restart();
        Assert.Equal((true, 3, 1, 0), (saved.Buff_A, saved.Buff_A_NO, saved.Buff_A_LV, saved.T_01_NO));
    }

    [Fact]
    public void Swap_ConfirmWithAnotherObjectSelected_DropsThePick()
    {
        var gm = CardScene.ReadySpace(g => { g.TopCard[0] = g.TopCard[1] = true; Scenes.PutCard(g, "T_01", 3); Scenes.PutCard(g, "T_02", 5); });
        DragAndDropItem t01 = CardScene.Card("T_01"), t02 = CardScene.Card("T_02");
        Press("T_01", KeyCode.X);
        Press("T_02", KeyCode.Y);

        // Z is pressed while the L1 toggle, not a card holder, is selected. This drops the X pick
        // and clears both marks, so the Z on T_02 afterwards has nothing to swap and both cards
        // stay in place (3 and 5).
        EventSystem.current.SetSelectedGameObject(UIManager.UI_instance.GetComponent<UI_focus>().focus_Toggle_L1.gameObject);
        Input.TapKey(KeyCode.Z);
        Engine.Frame();
        Assert.Null(gm.X_obj);
        Assert.False(t01.use_X || t02.use_Y);
        Press("T_02", KeyCode.Z);

        Assert.Equal((3, 5, 3, 5), (t01.card_number, t02.card_number, gm.T_01_NO, gm.T_02_NO));
    }

    // X on the lower slot, Y on the top one: an empty card coming into A clears its buff flag, a card sets it.
    [Theory]
    [InlineData(0, false)]
    [InlineData(5, true)]
    public void Swap_TheBuffFlagFollowsTheCardNowInTheSlot(int topCard, bool buffA)
    {
        // Card 3 always ends in T_01. Buff_A turns out false when the incoming top card is 0 and
        // true when it is 5.
        var gm = CardScene.ReadySpace(g =>
        {
            g.TopCard[0] = g.DownCard[0] = true;
            Scenes.PutCard(g, "T_01", topCard);
            Scenes.PutCard(g, "A", 3);
        });
        Press("A", KeyCode.X);
        Press("T_01", KeyCode.Y);
        Press("T_01", KeyCode.Z);

        Assert.Equal((buffA, topCard, 3), (gm.Buff_A, gm.Buff_A_NO, gm.T_01_NO));
    }

    [Fact]
    public void Drag_OntoAnotherCell_SwapsTheCardsSavesAndTheCardTakesClicksAgain()
    {
        // Card 4 at level 2 starts in T_01, and C is empty.
        var gm = CardScene.ReadySpace(g => { g.TopCard[0] = g.DownCard[2] = true; Scenes.PutCard(g, "T_01", 4, 2); });
        DragAndDropItem t01 = CardScene.Card("T_01"), c = CardScene.Card("C");
        DeleteSaves();

        // The drag goes from the source card onto the target card's object.
        PointerHost.Drag(t01.gameObject, c.gameObject);

        Assert.Equal((0, 4, 2), (t01.card_number, c.card_number, c.card_LV));
        Assert.Equal((true, 4, 2, 0), (gm.Buff_C, gm.Buff_C_NO, gm.Buff_C_LV, gm.T_01_NO));
        // After the drag the card accepts clicks again and the static drag icon is cleared.
        Assert.True(t01.GetComponent<Image>().raycastTarget);
        Assert.Null(DragAndDropItem.icon);
        AssertSaved();
        Assert.Empty(Engine.Exceptions);
        Assert.Equal(4, CardScene.Restart().Buff_C_NO);
    }

    [Fact]
    public void Drag_ReleasedOffTheCells_ChangesNothingAndTheCardTakesClicksAgain()
    {
        var gm = CardScene.ReadySpace(g => { g.TopCard[0] = true; Scenes.PutCard(g, "T_01", 4); });
        var t01 = CardScene.Card("T_01");

        // A null target stands for a release over no cell.
        PointerHost.Drag(t01.gameObject, null);

        Assert.Equal((4, 4), (t01.card_number, gm.T_01_NO));
        Assert.True(t01.GetComponent<Image>().raycastTarget);
        Assert.Null(DragAndDropItem.icon);
    }

    [Fact]
    public void CardBuffs_SlotsAToESetTheSkillsRegenMaxAndBonusesWithTheirText()
    {
        // Language 1 gives the "US" prefix (2 gives TW, 3 gives JP). Stronghold level 4 is enough
        // for card 2's head skill in C.
        var gm = CardScene.ReadySpace(g =>
        {
            g.DownCard = new[] { true, true, true, true, true };
            g.Player_Language = 1;
            g.Stronghold_LV = 4;
            Scenes.PutCard(g, "A", 1);
            Scenes.PutCard(g, "B", 2);
            Scenes.PutCard(g, "C", 2, 1);
            Scenes.PutCard(g, "D", 1, 2);
            Scenes.PutCard(g, "E", 3);
        });
        // One more frame lets the buff update run before the fields are read.
        Engine.Frame();

        Assert.Equal(GameManager.AttackSkill.RangedSlime, gm.MainHandSkill);
        Assert.Equal(GameManager.AttackSkill.MeleeClaw, gm.OffHandSkill);
        Assert.Equal(GameManager.AttackSkill.AoePoisonGas, gm.HeadSkill);
        Assert.Equal((100f, 6f, 10f), (gm.Buff_MpMax, gm.Buff_HpSecPlus, gm.Buff_Attack));
        Assert.Equal("US 11\nUS 22\nUS 223\nUS 23100.0\nUS 146.0\nUS 3510.0", UIManager.UI_instance.BuffMessage.text);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(1, "US 11\n")]
    [InlineData(2, "TW 11\n")]
    [InlineData(3, "JP 11\n")]
    public void CardBuffs_TheTextIsInTheChosenLanguage(int language, string text)
    {
        CardScene.ReadySpace(g => { g.DownCard[0] = true; g.Player_Language = language; Scenes.PutCard(g, "A", 1); });
        Engine.Frame();
        Assert.Equal(text, UIManager.UI_instance.BuffMessage.text);
    }

    // Card 2's head skill comes with stronghold level 4.
    [Theory]
    [InlineData(3, GameManager.AttackSkill.None)]
    [InlineData(4, GameManager.AttackSkill.AoePoisonGas)]
    public void CardBuffs_TheHeadSkillWaitsForTheStrongholdLevel(int stronghold, GameManager.AttackSkill head)
    {
        var gm = CardScene.ReadySpace(g => { g.DownCard[2] = true; g.Stronghold_LV = stronghold; Scenes.PutCard(g, "C", 2); });
        Engine.Frame();
        Assert.Equal(head, gm.HeadSkill);
    }

    // Card 11's max MP (C) and max HP (D) per counted enemy end with the card leaving its slot.
    [Fact]
    public void CardBuffs_Card11LeavingCAndD_TakesItsPerEnemyMaxWithIt()
    {
        var gm = CardScene.ReadySpace(g =>
        {
            g.TopCard[0] = g.TopCard[1] = g.DownCard[2] = g.DownCard[3] = true;
            Scenes.PutCard(g, "C", 11);
            Scenes.PutCard(g, "D", 11);
        });
        // Five counted enemies make the per-enemy maxima positive. Two frames let them be applied.
        gm.enemies_in_stage = 5;
        Engine.Frame();
        Engine.Frame();
        Assert.True(gm.Buff_MpMax > 0 && gm.Buff_HpMax > 0);

        // Each drag swaps with an empty top slot, so C and D are left with empty cards.
        PointerHost.Drag(CardScene.Card("C").gameObject, CardScene.Card("T_01").gameObject);
        PointerHost.Drag(CardScene.Card("D").gameObject, CardScene.Card("T_02").gameObject);
        Engine.Frame();
        Engine.Frame();
        Assert.Equal((0f, 0f), (gm.Buff_MpMax, gm.Buff_HpMax));
    }

    // Card 5 in E with its flag off (as UIManager.prior_data leaves it) gives no standing regen.
    [Fact]
    public void CardBuffs_Card5InEWithItsFlagOff_GivesNoRegen()
    {
        var gm = CardScene.ReadySpace(g => { g.DownCard[4] = true; Scenes.PutCard(g, "E", 5); });
        Engine.Frame();
        // Card 5 in E first gives a regen of 5 per second.
        Assert.Equal(5f, gm.HpSecPlus_E_5);

        // With the flag cleared by hand and two frames run, both the card's own regen and the
        // total fall to 0.
        gm.Buff_E = false;
        Engine.Frame();
        Engine.Frame();
        Assert.Equal((0f, 0f), (gm.HpSecPlus_E_5, gm.Buff_HpSecPlus));
    }

    [Fact]
    public void CardBuffs_TheLastCardLeavingAToE_ClearsItsSkillAndShowsTheEmptyText()
    {
        var gm = CardScene.ReadySpace(g => { g.TopCard[0] = g.DownCard[0] = true; g.Player_Language = 1; Scenes.PutCard(g, "A", 1); });
        Assert.Equal(GameManager.AttackSkill.RangedSlime, gm.MainHandSkill);

        // Moving A's only card into the empty T_01 leaves A to E empty, and the text becomes "US
        // 10".
        PointerHost.Drag(CardScene.Card("A").gameObject, CardScene.Card("T_01").gameObject);
        Engine.Frame();
        Engine.Frame();

        Assert.Equal(GameManager.AttackSkill.None, gm.MainHandSkill);
        Assert.Equal("US 10", UIManager.UI_instance.BuffMessage.text);
    }
}
