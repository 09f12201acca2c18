using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// The ready space for the card tests (jobs 21-24): a save as a previous session left it, the title, New Game, and
/// the ready space in the Readying state, with the card rows Scenes builds.
/// </summary>
public static class CardScene
{
    /// <summary>Writes a save (story seen, the given slots), restarts from it and goes through the title into the ready space.</summary>
    public static GameManager ReadySpace(Action<GameManager> save)
    {
        Scenes.ResetGame();
        Engine.LoadScene(Scenes.Title);
        Engine.Frame();
        var gm = GameManager.instance;
        gm.Skip_Story = true;
        foreach (string slot in "ABCDE".Select(c => c.ToString()).Concat(Enumerable.Range(1, 12).Select(i => "T_" + i.ToString("00"))))
            Scenes.PutCard(gm, slot, 0);   // the save holds only the cards the test puts
        save(gm);
        gm.PlayerDataSave();
        gm.CardDataSave();

        Restart();
        PointerHost.Click(Scenes.Named("NewGame"));
        for (int i = 0; i < 600 && (SceneManager.GetActiveScene().name != Scenes.ReadySpace || UIManager.UI_instance.ShowLoading); i++)
            Engine.Frame();
        Engine.Frame();
        return GameManager.instance;
    }

    /// <summary>A new session on the same save folder: the title loads, its GameManager and UIManager read the saves.</summary>
    public static GameManager Restart()
    {
        Scenes.ResetGame(Application.persistentDataPath);
        Engine.LoadScene(Scenes.Title);
        Engine.Frame();
        return GameManager.instance;
    }

    /// <summary>The card (DragAndDropItem) in slot "T_01".."T_12" or "A".."E".</summary>
    public static DragAndDropItem Card(string slot)
    {
        var card = (GameObject)typeof(UIManager).GetField(slot.Length == 1 ? "drop_" + slot : slot).GetValue(UIManager.UI_instance);
        return card.GetComponent<DragAndDropItem>();
    }

    /// <summary>The level-up button (UP) of a slot's card.</summary>
    public static GameObject Up(string slot) { return Card(slot).transform.parent.Find("LvUp/UP").gameObject; }

    /// <summary>The selectable that holds a slot's cell.</summary>
    public static GameObject Holder(string slot) { return Card(slot).transform.parent.parent.gameObject; }

}
