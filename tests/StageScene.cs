using System;
using UnityEngine;
using UnityEngine.UI;

// The stage scene for the stage tests: the stage's managers and content as the host builds them (Scenes.Managers,
// Scenes.SceneBasics, StageScene.Create), built alone and in play on the Red world. Tests add the spawners, waves,
// boundary and prefabs they need through StageScene's builders, and a wall through the prefab below.
public static class StageFight
{
    /// <summary>
    /// A fresh game's stage in play: no waves yet (the goal far off), the result, dialogue and cage panels shut as
    /// the flow leaves them, the loadout and buffs the test's own (PlayerBuff off); `practice` places one standing
    /// enemy (AtkType None) in front of the player.
    /// </summary>
    public static StageScene Build(bool practice = false)
    {
        Scenes.ResetGame();
        PlayerControl.player_ctrl = null;
        BulletsPool.bulletsPoolInstance = null;
        StageScene s = null;
        Engine.Build(() =>
        {
            Scenes.Managers();
            Scenes.SceneBasics();
            s = StageScene.Create();
            if (practice) s.Enemy = s.CreateEnemy(new Vector3(5f, 0f, 0f));
        });
        s.GM.Buff_MpUse = 1f; s.GM.MainHandSkill_UseMp = s.GM.OffHandSkill_UseMp = s.GM.HeadSkill_UseMp = 1f;
        s.GM.Red_now = 1; s.GM.Stage_Target = 999;   // the wave spawner sets the goal; none is reached here
        s.UI.Game_Status = UIManager.G_Status.Playing;
        s.UI.WhatWorld = UIManager.StageWorld.Red;
        s.UI.Cage_room_Open = new float[7] { 900, 900, 900, 900, 900, 900, 900 };
        s.UI.GetComponent<PlayerBuff>().enabled = false;   // the tests set the loadout and buffs themselves
        for (int i = 7; i < s.UI.UiObject.Length; i++) s.UI.UiObject[i].SetActive(false);
        return s;
    }

    /// <summary>One frame of a fixed step's length, so FixedUpdate runs once per frame.</summary>
    public static void Frame(this StageScene s, int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(0.02f); }

    /// <summary>Runs frames for the given seconds, by default of a fixed step's length.</summary>
    public static void Run(this StageScene s, float seconds, float dt = 0.02f) { Engine.Run(seconds, dt); }

    /// <summary>
    /// The loadout the ready space leaves: the skill in each slot, its card in slot A/B/C (the card number PlayerBuff
    /// maps to that skill) with level and MP cost. Call before the first frame, as PlayerAttackMOD reads it in Start.
    /// </summary>
    public static void Equip(this StageScene s, GameManager.AttackSkill main = GameManager.AttackSkill.None, GameManager.AttackSkill off = GameManager.AttackSkill.None,
        GameManager.AttackSkill head = GameManager.AttackSkill.None, int level = 0, int mp = 10)
    {
        GameManager GM = s.GM;
        GM.MainHandSkill = main; GM.OffHandSkill = off; GM.HeadSkill = head;
        GM.Buff_A_NO = (int)main; GM.Buff_B_NO = (int)off; GM.Buff_C_NO = HeadCard(head);
        GM.Buff_A_LV = GM.Buff_B_LV = GM.Buff_C_LV = level;
        GM.Buff_A_MP = GM.Buff_B_MP = mp;
    }

    /// <summary>The slot-C card number whose head skill this is (PlayerBuff's Minion_02/04/06/08/10).</summary>
    public static int HeadCard(GameManager.AttackSkill head)
    {
        return head == GameManager.AttackSkill.None ? 0 : 2 * ((int)head - (int)GameManager.AttackSkill.AoePoisonGas + 1);
    }

    /// <summary>
    /// Playing stage `stage` of the Red world, reached with the stages before it cleared: the select buttons past it
    /// still locked (shut).
    /// </summary>
    public static void RedStage(this StageScene s, int stage)
    {
        (s.GM.Red_now, s.GM.Red_max) = (stage, stage - 1);
        for (int i = 0; i < 7; i++) s.UI.Red_Scene[i].SetActive(i < stage);
    }




    /// <summary>A wall (Obstacle) prefab: a body held by no gravity until it falls, its solid collider, sound, canvases.</summary>
    public static GameObject WallPrefab(this StageScene s, string tag, float hp, int lv = 0)
    {
        GameObject go = s.Prefab("Wall");
        go.tag = tag;
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        StageScene.Trigger(go, 1f).size = new Vector2(1f, 3f);     // solid once it has stood 0.2 s
        go.AddComponent<AudioSource>();
        Obstacle wall = go.AddComponent<Obstacle>();
        (wall.HP_f, wall.HP_Max, wall.LV_int, wall.deathClips) = (hp, hp, lv, StageScene.Clip("collapse"));
        wall.hurt_Obj = StageScene.Child(go, "hurt_Canvas").AddComponent<hurt_Canvas>();
        wall.hurt_Obj.hudText = s.HurtTextPrefab;
        wall.heal_Obj = StageScene.Child(go, "heal_Canvas").AddComponent<heal_Canvas>();
        wall.heal_Obj.HudText = s.HealTextPrefab;
        return go;
    }

    /// <summary>Runs frames until done holds or max seconds pass; whether it holds.</summary>
    public static bool Until(this StageScene s, Func<bool> done, float max)
    {
        for (float t = 0f; t < max && !done(); t += 0.02f) s.Frame();
        return done();
    }

    /// <summary>A live copy of a prefab at a position, as a spawner makes it.</summary>
    public static T Spawn<T>(GameObject prefab, float x, float y = 0f) where T : Component
    {
        return UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, 0f), Quaternion.identity).GetComponent<T>();
    }

    /// <summary>
    /// A lower card (slot 0-4 = A-E) as the ready space left it: the host's card in that slot with the number and
    /// level card_updata gave it; its stats come from GameManager's slot (CardScene.Put). The slot is one the save
    /// has unlocked (DownCard).
    /// </summary>
    public static DragAndDropItem SlotCard(this StageScene s, int slot, int number, int lv = 0)
    {
        s.GM.DownCard[slot] = true;
        DragAndDropItem card = s.UI.UI_Down_Card[slot].GetComponentInChildren<DragAndDropItem>(true);
        (card.card_number, card.card_LV) = (number, lv);
        return card;
    }

    /// <summary>
    /// Summoning as a save and the stage hold it: the card of minion `number` in lower slot `slot` (0-4, its stats in
    /// GameManager's slot), the spawner with that minion's prefab, and minions_total as the cap.
    /// </summary>
    public static (Spawner_M spawner, DragAndDropItem card) Summoner(this StageScene s, int slot, int number, int mp, int total, int lv = 0, float hp = 100f, float atk = 10f)
    {
        Spawner_M spawner = s.MinionSpawner(-3f, s.MinionPrefab(number, Minions.Attack_Status.Melee));
        Scenes.PutCard(s.GM, "ABCDE".Substring(slot, 1), number, lv, hp, atk, mp);
        DragAndDropItem card = s.SlotCard(slot, number, lv);
        s.GM.minions_total = total;
        return (spawner, card);
    }
}
