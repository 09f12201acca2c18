/*
 * Keeps the game's shared state in one component that survives scene loads: player stats, stage
 * progress, the card slots and the bonus totals built from them. Awake makes the first copy the
 * static instance and, when a player save exists, loads it into the fields. Each frame, Update
 * runs the controller card swap, rebuilds the HP and MP bonus totals by summing twelve or
 * twenty-four per-slot fields, and turns the per-slot click counters into MP-use factors. A
 * confirmed swap exchanges the data of two DragAndDropItem cards and copies each card into the T_
 * or Buff_ slot fields named by its cell, then writes both save files. Saving copies the fields
 * into a PlayerData or CardManager container, serializes it with JsonUtility, encrypts it with
 * TripleDES and writes Base64 text under Application.persistentDataPath; loading runs the same
 * steps in reverse.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.IO;

/// <summary>
/// Public fields are the interface other components use through instance; those marked
/// HideInInspector are still serialized with the scene but are hidden in the Inspector.
/// </summary>
public class GameManager : MonoBehaviour
{
	/// <summary>
	/// The members take values from None = 0 upward in declaration order, and Unity stores enum
	/// fields such as MainHandSkill as those numbers, so inserting or reordering a member changes
	/// what existing scene data points at.
	/// </summary>
	public enum AttackSkill
	{
		None,
		RangedSlime,
		MeleeClaw,
		RangedFireball,
		SpecialBatSplit,
		RangedBarrier,
		MeleeHeal,
		RangedSwirl,
		RangedCatapult,
		MeleeWindBlade,
		Ranged7DeadlySins,
		SpecialCallOfGlory,
		RandomSkill,
		AoePoisonGas,
		AoeEyeLaser,
		AoeBlackHolyLight,
		AoeMeteor,
		AoeBlackHole
	}

	/// <summary>
	/// Serializable lets Unity show and store it inside this component. PlayerDataSave and
	/// PlayerDataLoad copy it member by member into the flat PlayerData container instead of
	/// nesting it, so a new member must be added in PlayerData and in both methods to persist.
	/// </summary>
	[Serializable]
	public struct PlayerParameter
	{
		public int player_LV;
		public int player_LVMax;
		public float player_EXP;
		public float player_HpNow;
		public float player_HpMax;
		public float player_MpNow;
		public float player_MpMax;
		public float player_Attack;
		public float player_Heal;
		public float player_Move_Force;
		public float player_Move_Speed;
		public float player_Jump;
		public int SoulCount;
		public int DeathCount;
	}

	/// <summary>
	/// Set by the first GameManager whose Awake runs; any later copy destroys its own GameObject,
	/// so code that reads instance gets the one object that persists across scenes.
	/// </summary>
	public static GameManager instance;

	public bool Demo_Ver = false;

	/// <summary>
	/// Candidate cell for the X or Y press; UseButtonSwapCard copies it into X_obj or Y_obj
	/// whenever it is non-null, so whichever cell it holds at the press is the one chosen.
	/// </summary>
	public GameObject temp_obj;
	/// <summary>
	/// Cells picked with X and Y. The swap only fires while the UI selection is one of them, and
	/// both are set back to null after a swap, a cancel, or any frame outside the Readying status.
	/// </summary>
	public GameObject X_obj;
	public GameObject Y_obj;
	/// <summary>
	/// Slot names are stored crosswise: first_in_ABCDE holds the Y cell's slot and second_in_ABCDE
	/// the X cell's. After a swap the X item carries the old Y card, so writing firstItem into the
	/// slot named by second_in_ABCDE records what now sits in the X cell. The slot methods
	/// recognise A to E and T_01 to T_12.
	/// </summary>
	public string first_in_ABCDE;
	public string second_in_ABCDE;

	/// <summary>
	/// Card under X_obj; internal rather than private, so other classes in the same assembly can
	/// read it. secondItem is the matching card under Y_obj.
	/// </summary>
	internal DragAndDropItem firstItem;
	DragAndDropItem secondItem;

	int X_;
	int Y_;
	/// <summary>
	/// Scratch copies of firstItem's card data during a swap. firstItem is overwritten with
	/// secondItem's values before secondItem receives the old ones, so without these the first
	/// card's data would be lost.
	/// </summary>
	int temp_NO;
	int temp_LV;
	int temp_MP;

	float temp_HPmax;
	float temp_MPmax;
	float temp_HEAL_f;
	float temp_ATK;
	float temp_ATK_Force_f;
	float temp_MOVE;
	/// <summary>
	/// Holds only the array reference, so the two items trade their LvUpNeedSoul arrays rather than
	/// copies of their contents.
	/// </summary>
	int[] temp_Up;

	/// <summary>
	/// Current stronghold position; saved in player_data.txt with the per-colour _now and _max
	/// counters below.
	/// </summary>
	[HideInInspector]
	public int Stronghold_now;
	/// <summary>
	/// These start with 13 entries, but CardDataLoad replaces each array with the saved one, which
	/// takes on whatever length was written.
	/// </summary>
	[HideInInspector]
	public bool[] Lv_max3 = new bool[13];
	[HideInInspector]
	public bool[] Lv_max4 = new bool[13];
	[HideInInspector]
	public bool[] Lv_max5 = new bool[13];

	/// <summary>
	/// Per-colour current values, paired with the _max fields below; all fourteen are copied to and
	/// from the player save.
	/// </summary>
	[HideInInspector]
	public int Red_now;
	[HideInInspector]
	public int Orange_now;
	[HideInInspector]
	public int Yellow_now;
	[HideInInspector]
	public int Green_now;
	[HideInInspector]
	public int Blue_now;
	[HideInInspector]
	public int Indigo_now;
	[HideInInspector]
	public int Violet_now;

	[HideInInspector]
	public int Stronghold_max;
	[HideInInspector]
	public int Red_max;
	[HideInInspector]
	public int Orange_max;
	[HideInInspector]
	public int Yellow_max;
	[HideInInspector]
	public int Green_max;
	[HideInInspector]
	public int Blue_max;
	[HideInInspector]
	public int Indigo_max;
	[HideInInspector]
	public int Violet_max;

	/// <summary>
	/// Skip flags for scenes and tutorials; every one is part of the player save.
	/// </summary>
	public bool Skip_Story;
	public bool Skip_Training;
	public bool Skip_LvUp;
	public bool Skip_T_CardAdd;
	public bool Skip_D_CardAdd;
	public bool Skip_New_CardAdd;
	public bool Skip_Cage;
	public bool Skip_Secret_Room;

	/// <summary>
	/// No size is given here, so the length comes from the Inspector or from the saved array that
	/// PlayerDataLoad assigns.
	/// </summary>
	public bool[] Skip_Red;
	public bool[] Skip_Orange;
	public bool[] Skip_Yellow;
	public bool[] Skip_Green;
	public bool[] Skip_Blue;
	public bool[] Skip_Indigo;
	public bool[] Skip_Violet;

	/// <summary>
	/// Per-area clear flags; like the Skip_ arrays, loading replaces each whole array with the
	/// saved one.
	/// </summary>
	public bool[] Stronghold_Clear;
	public bool[] Red_Clear;
	public bool[] Orange_Clear;
	public bool[] Yellow_Clear;
	public bool[] Green_Clear;
	public bool[] Blue_Clear;
	public bool[] Indigo_Clear;
	public bool[] Violet_Clear;
	public bool Get_Ending;
	public bool Use_DLC_01;

	/// <summary>
	/// Saved and loaded with the player data although hidden in the Inspector.
	/// </summary>
	[HideInInspector]
	public bool[] World_Country;
	public bool[] TopCard;
	public bool[] DownCard;

	/// <summary>
	/// Saved in the player file.
	/// </summary>
	[HideInInspector]
	public int minions_total;

	public int Stronghold_LV;

	public PlayerParameter Player_P;

	/// <summary>
	/// Per-slot click counters; Update feeds each one to Skill_Click every frame to derive the
	/// matching _UseMp factor.
	/// </summary>
	[HideInInspector]
	public int MainHand_Click;
	[HideInInspector]
	public int OffHand_Click;
	[HideInInspector]
	public int Head_Click;
	[HideInInspector]
	public int Body_Click;
	[HideInInspector]
	public int Legs_Click;

	/// <summary>
	/// Recomputed on every Update from the click counters, so a value loaded from the save is
	/// replaced on the next frame by the click-derived one.
	/// </summary>
	[HideInInspector]
	public float MainHandSkill_UseMp;
	[HideInInspector]
	public float OffHandSkill_UseMp;
	[HideInInspector]
	public float HeadSkill_UseMp;
	[HideInInspector]
	public float BodySkill_UseMp;
	[HideInInspector]
	public float LegsSkill_UseMp;

	/// <summary>
	/// Distinct from Buff_HpSecPlus and Buff_MpSecPlus, which Update rebuilds; this class only
	/// saves and loads these two.
	/// </summary>
	[HideInInspector]
	public float HpSecPlus;
	[HideInInspector]
	public float MpSecPlus;

	/// <summary>
	/// Settings values kept in the player save and restored by PlayerDataLoad.
	/// </summary>
	[HideInInspector]
	public int Player_Language;
	[HideInInspector]
	public int Game_Resolution;

	[HideInInspector]
	public int Game_Quality;
	[HideInInspector]
	public float Game_Sound_volume;
	[HideInInspector]
	public float Game_BGM_volume;
	[HideInInspector]
	public float Game_SE_volume;

	/// <summary>
	/// Play statistics; TotalPlay_time_f and the kill and GoodVibes counters are only saved and
	/// loaded in this class.
	/// </summary>
	[HideInInspector]
	public float TotalPlay_time_f;
	[HideInInspector]
	public int Total_KillsEnemy_i;
	[HideInInspector]
	public int GoodVibes_1;
	[HideInInspector]
	public int GoodVibes_2;
	[HideInInspector]
	public int GoodVibes_3;
	[HideInInspector]
	public int GoodVibes_4;
	[HideInInspector]
	public int GoodVibes_5;
	[HideInInspector]
	public int GoodVibes_6;
	[HideInInspector]
	public int GoodVibes_7;

	/// <summary>
	/// Occupancy flags for the twelve T_ slots. They are saved in card_data.txt, but the swap code
	/// never changes them, unlike the Buff_A to Buff_E flags.
	/// </summary>
	[HideInInspector]
	public bool T_01;
	[HideInInspector]
	public bool T_02;
	[HideInInspector]
	public bool T_03;
	[HideInInspector]
	public bool T_04;
	[HideInInspector]
	public bool T_05;
	[HideInInspector]
	public bool T_06;
	[HideInInspector]
	public bool T_07;
	[HideInInspector]
	public bool T_08;
	[HideInInspector]
	public bool T_09;
	[HideInInspector]
	public bool T_10;
	[HideInInspector]
	public bool T_11;
	[HideInInspector]
	public bool T_12;

	/// <summary>
	/// Card data for the twelve T_ slots. first_T_01toT_12 or second_T_01toT_12 overwrites one
	/// group of ten fields when a swap puts a card in that slot, and CardDataSave writes all of
	/// them.
	/// </summary>
	public int T_01_NO;
	public int T_02_NO;
	public int T_03_NO;
	public int T_04_NO;
	public int T_05_NO;
	public int T_06_NO;
	public int T_07_NO;
	public int T_08_NO;
	public int T_09_NO;
	public int T_10_NO;
	public int T_11_NO;
	public int T_12_NO;
	public int T_01_LV;
	public int T_02_LV;
	public int T_03_LV;
	public int T_04_LV;
	public int T_05_LV;
	public int T_06_LV;
	public int T_07_LV;
	public int T_08_LV;
	public int T_09_LV;
	public int T_10_LV;
	public int T_11_LV;
	public int T_12_LV;

	/// <summary>
	/// Per-slot card stats copied from DragAndDropItem card_ fields; a slot whose name never comes
	/// up in a swap keeps its loaded or default values.
	/// </summary>
	[HideInInspector]
	public float T_01_HPmax;
	[HideInInspector]
	public float T_02_HPmax;
	[HideInInspector]
	public float T_03_HPmax;
	[HideInInspector]
	public float T_04_HPmax;
	[HideInInspector]
	public float T_05_HPmax;
	[HideInInspector]
	public float T_06_HPmax;
	[HideInInspector]
	public float T_07_HPmax;
	[HideInInspector]
	public float T_08_HPmax;
	[HideInInspector]
	public float T_09_HPmax;
	[HideInInspector]
	public float T_10_HPmax;
	[HideInInspector]
	public float T_11_HPmax;
	[HideInInspector]
	public float T_12_HPmax;
	[HideInInspector]
	public float T_01_MPmax;
	[HideInInspector]
	public float T_02_MPmax;
	[HideInInspector]
	public float T_03_MPmax;
	[HideInInspector]
	public float T_04_MPmax;
	[HideInInspector]
	public float T_05_MPmax;
	[HideInInspector]
	public float T_06_MPmax;
	[HideInInspector]
	public float T_07_MPmax;
	[HideInInspector]
	public float T_08_MPmax;
	[HideInInspector]
	public float T_09_MPmax;
	[HideInInspector]
	public float T_10_MPmax;
	[HideInInspector]
	public float T_11_MPmax;
	[HideInInspector]
	public float T_12_MPmax;
	[HideInInspector]
	public float T_01_HEAL_f;
	[HideInInspector]
	public float T_02_HEAL_f;
	[HideInInspector]
	public float T_03_HEAL_f;
	[HideInInspector]
	public float T_04_HEAL_f;
	[HideInInspector]
	public float T_05_HEAL_f;
	[HideInInspector]
	public float T_06_HEAL_f;
	[HideInInspector]
	public float T_07_HEAL_f;
	[HideInInspector]
	public float T_08_HEAL_f;
	[HideInInspector]
	public float T_09_HEAL_f;
	[HideInInspector]
	public float T_10_HEAL_f;
	[HideInInspector]
	public float T_11_HEAL_f;
	[HideInInspector]
	public float T_12_HEAL_f;
	[HideInInspector]
	public float T_01_ATK;
	[HideInInspector]
	public float T_02_ATK;
	[HideInInspector]
	public float T_03_ATK;
	[HideInInspector]
	public float T_04_ATK;
	[HideInInspector]
	public float T_05_ATK;
	[HideInInspector]
	public float T_06_ATK;
	[HideInInspector]
	public float T_07_ATK;
	[HideInInspector]
	public float T_08_ATK;
	[HideInInspector]
	public float T_09_ATK;
	[HideInInspector]
	public float T_10_ATK;
	[HideInInspector]
	public float T_11_ATK;
	[HideInInspector]
	public float T_12_ATK;
	[HideInInspector]
	public float T_01_ATK_Force_f;
	[HideInInspector]
	public float T_02_ATK_Force_f;
	[HideInInspector]
	public float T_03_ATK_Force_f;
	[HideInInspector]
	public float T_04_ATK_Force_f;
	[HideInInspector]
	public float T_05_ATK_Force_f;
	[HideInInspector]
	public float T_06_ATK_Force_f;
	[HideInInspector]
	public float T_07_ATK_Force_f;
	[HideInInspector]
	public float T_08_ATK_Force_f;
	[HideInInspector]
	public float T_09_ATK_Force_f;
	[HideInInspector]
	public float T_10_ATK_Force_f;
	[HideInInspector]
	public float T_11_ATK_Force_f;
	[HideInInspector]
	public float T_12_ATK_Force_f;
	[HideInInspector]
	public float T_01_MOVE;
	[HideInInspector]
	public float T_02_MOVE;
	[HideInInspector]
	public float T_03_MOVE;
	[HideInInspector]
	public float T_04_MOVE;
	[HideInInspector]
	public float T_05_MOVE;
	[HideInInspector]
	public float T_06_MOVE;
	[HideInInspector]
	public float T_07_MOVE;
	[HideInInspector]
	public float T_08_MOVE;
	[HideInInspector]
	public float T_09_MOVE;
	[HideInInspector]
	public float T_10_MOVE;
	[HideInInspector]
	public float T_11_MOVE;
	[HideInInspector]
	public float T_12_MOVE;
	[HideInInspector]
	public int T_01_MP;
	[HideInInspector]
	public int T_02_MP;
	[HideInInspector]
	public int T_03_MP;
	[HideInInspector]
	public int T_04_MP;
	[HideInInspector]
	public int T_05_MP;
	[HideInInspector]
	public int T_06_MP;
	[HideInInspector]
	public int T_07_MP;
	[HideInInspector]
	public int T_08_MP;
	[HideInInspector]
	public int T_09_MP;
	[HideInInspector]
	public int T_10_MP;
	[HideInInspector]
	public int T_11_MP;
	[HideInInspector]
	public int T_12_MP;
	/// <summary>
	/// Each holds the same array object as the item it was copied from, so a later change to that
	/// item's LvUpNeedSoul contents also shows through here.
	/// </summary>
	[HideInInspector]
	public int[] T_01_Up;
	[HideInInspector]
	public int[] T_02_Up;
	[HideInInspector]
	public int[] T_03_Up;
	[HideInInspector]
	public int[] T_04_Up;
	[HideInInspector]
	public int[] T_05_Up;
	[HideInInspector]
	public int[] T_06_Up;
	[HideInInspector]
	public int[] T_07_Up;
	[HideInInspector]
	public int[] T_08_Up;
	[HideInInspector]
	public int[] T_09_Up;
	[HideInInspector]
	public int[] T_10_Up;
	[HideInInspector]
	public int[] T_11_Up;
	[HideInInspector]
	public int[] T_12_Up;

	/// <summary>
	/// True while a card with a non-zero number sits in that slot: f_s_ABCDE sets the flag and
	/// f_s_ZZZ clears it when the card moved in has number 0.
	/// </summary>
	[HideInInspector]
	public bool Buff_A;
	[HideInInspector]
	public bool Buff_B;
	[HideInInspector]
	public bool Buff_C;
	[HideInInspector]
	public bool Buff_D;
	[HideInInspector]
	public bool Buff_E;

	/// <summary>
	/// Card data for the five lettered slots, filled by first_AtoE and second_AtoE and persisted in
	/// card_data.txt.
	/// </summary>
	public int Buff_A_NO;
	public int Buff_B_NO;
	public int Buff_C_NO;
	public int Buff_D_NO;
	public int Buff_E_NO;
	public int Buff_A_LV;
	public int Buff_B_LV;
	public int Buff_C_LV;
	public int Buff_D_LV;
	public int Buff_E_LV;

	[HideInInspector]
	public float Buff_A_HPmax;
	[HideInInspector]
	public float Buff_B_HPmax;
	[HideInInspector]
	public float Buff_C_HPmax;
	[HideInInspector]
	public float Buff_D_HPmax;
	[HideInInspector]
	public float Buff_E_HPmax;
	[HideInInspector]
	public float Buff_A_MPmax;
	[HideInInspector]
	public float Buff_B_MPmax;
	[HideInInspector]
	public float Buff_C_MPmax;
	[HideInInspector]
	public float Buff_D_MPmax;
	[HideInInspector]
	public float Buff_E_MPmax;
	[HideInInspector]
	public float Buff_A_HEAL_f;
	[HideInInspector]
	public float Buff_B_HEAL_f;
	[HideInInspector]
	public float Buff_C_HEAL_f;
	[HideInInspector]
	public float Buff_D_HEAL_f;
	[HideInInspector]
	public float Buff_E_HEAL_f;
	[HideInInspector]
	public float Buff_A_ATK;
	[HideInInspector]
	public float Buff_B_ATK;
	[HideInInspector]
	public float Buff_C_ATK;
	[HideInInspector]
	public float Buff_D_ATK;
	[HideInInspector]
	public float Buff_E_ATK;
	[HideInInspector]
	public float Buff_A_ATK_Force_f;
	[HideInInspector]
	public float Buff_B_ATK_Force_f;
	[HideInInspector]
	public float Buff_C_ATK_Force_f;
	[HideInInspector]
	public float Buff_D_ATK_Force_f;
	[HideInInspector]
	public float Buff_E_ATK_Force_f;
	[HideInInspector]
	public float Buff_A_MOVE;
	[HideInInspector]
	public float Buff_B_MOVE;
	[HideInInspector]
	public float Buff_C_MOVE;
	[HideInInspector]
	public float Buff_D_MOVE;
	[HideInInspector]
	public float Buff_E_MOVE;
	[HideInInspector]
	public int Buff_A_MP;
	[HideInInspector]
	public int Buff_B_MP;
	[HideInInspector]
	public int Buff_C_MP;
	[HideInInspector]
	public int Buff_D_MP;
	[HideInInspector]
	public int Buff_E_MP;
	[HideInInspector]
	public int[] Buff_A_Up;
	[HideInInspector]
	public int[] Buff_B_Up;
	[HideInInspector]
	public int[] Buff_C_Up;
	[HideInInspector]
	public int[] Buff_D_Up;
	[HideInInspector]
	public int[] Buff_E_Up;

	// 取得した技能を記録
	[HideInInspector]
	public int Aoe_Skill_1;
	[HideInInspector]
	public int Aoe_Skill_2;
	[HideInInspector]
	public int Aoe_Skill_3;
	[HideInInspector]
	public int Aoe_Skill_4;
	[HideInInspector]
	public int Aoe_Skill_5;
	[HideInInspector]
	public int M_Stage_0;
	/// <summary>
	/// M_Stage_1 to M_Stage_7 and Use_Skill_1 to Use_Skill_7 start with seven entries each, but
	/// PlayerDataLoad swaps in the saved arrays, whose lengths come from the file.
	/// </summary>
	[HideInInspector]
	public int[] M_Stage_1 = new int[7];
	[HideInInspector]
	public int[] M_Stage_2 = new int[7];
	[HideInInspector]
	public int[] M_Stage_3 = new int[7];
	[HideInInspector]
	public int[] M_Stage_4 = new int[7];
	[HideInInspector]
	public int[] M_Stage_5 = new int[7];
	[HideInInspector]
	public int[] M_Stage_6 = new int[7];
	[HideInInspector]
	public int[] M_Stage_7 = new int[7];
	[HideInInspector]
	public int Use_Skill_0;
	[HideInInspector]
	public int[] Use_Skill_1 = new int[7];
	[HideInInspector]
	public int[] Use_Skill_2 = new int[7];
	[HideInInspector]
	public int[] Use_Skill_3 = new int[7];
	[HideInInspector]
	public int[] Use_Skill_4 = new int[7];
	[HideInInspector]
	public int[] Use_Skill_5 = new int[7];
	[HideInInspector]
	public int[] Use_Skill_6 = new int[7];
	[HideInInspector]
	public int[] Use_Skill_7 = new int[7];
	[HideInInspector]
	public int HIDDEN_CatPaw;
	[HideInInspector]
	public int HIDDEN_SkullReborn;

	[HideInInspector]
	public bool minions_All_Lv3;
	[HideInInspector]
	public bool minions_All_Lv4;
	[HideInInspector]
	public bool minions_All_Lv5;
	[HideInInspector]
	public bool only_Minions_Clear;
	[HideInInspector]
	public bool only_Maou_Clear;

	/// <summary>
	/// Fifty switches to start with; the loaded array replaces this one.
	/// </summary>
	[HideInInspector]
	public bool[] Player_ACHIEVEMENT_switch = new bool[50];
	/// <summary>
	/// Seven crystal flags, one per colour, all saved in the player file.
	/// </summary>
	[HideInInspector]
	public bool HIDDEN_Crystal_01_Red;
	[HideInInspector]
	public bool HIDDEN_Crystal_02_Orange;
	[HideInInspector]
	public bool HIDDEN_Crystal_03_Yellow;
	[HideInInspector]
	public bool HIDDEN_Crystal_04_Green;
	[HideInInspector]
	public bool HIDDEN_Crystal_05_Blue;
	[HideInInspector]
	public bool HIDDEN_Crystal_06_Indigo;
	[HideInInspector]
	public bool HIDDEN_Crystal_07_Violet;

	public bool UI_Particle_Shot;

	/// <summary>
	/// Skill choices held as AttackSkill values; none of the three is written by PlayerDataSave.
	/// </summary>
	public AttackSkill MainHandSkill;
	public AttackSkill OffHandSkill;
	public AttackSkill HeadSkill;

	/// <summary>
	/// Factors rise by 0.2 a level, from 1.2 at LV_1x to 2 at LV_5x; neither save file includes
	/// them.
	/// </summary>
	[HideInInspector]
	public float LV_1x = 1.2f;
	[HideInInspector]
	public float LV_2x = 1.4f;
	[HideInInspector]
	public float LV_3x = 1.6f;
	[HideInInspector]
	public float LV_4x = 1.8f;
	[HideInInspector]
	public float LV_5x = 2f;
	/// <summary>
	/// Twelve C and twelve E contributions; Update adds all twenty-four into Buff_MpSecPlus each
	/// frame, so zeroing one takes it out of the total on the next frame.
	/// </summary>
	[HideInInspector]
	public float MpSecPlus_C_1;
	[HideInInspector]
	public float MpSecPlus_C_2;
	[HideInInspector]
	public float MpSecPlus_C_3;
	[HideInInspector]
	public float MpSecPlus_C_4;
	[HideInInspector]
	public float MpSecPlus_C_5;
	[HideInInspector]
	public float MpSecPlus_C_6;
	[HideInInspector]
	public float MpSecPlus_C_7;
	[HideInInspector]
	public float MpSecPlus_C_8;
	[HideInInspector]
	public float MpSecPlus_C_9;
	[HideInInspector]
	public float MpSecPlus_C_10;
	[HideInInspector]
	public float MpSecPlus_C_11;
	[HideInInspector]
	public float MpSecPlus_C_12;
	[HideInInspector]
	public float MpSecPlus_E_1;
	[HideInInspector]
	public float MpSecPlus_E_2;
	[HideInInspector]
	public float MpSecPlus_E_3;
	[HideInInspector]
	public float MpSecPlus_E_4;
	[HideInInspector]
	public float MpSecPlus_E_5;
	[HideInInspector]
	public float MpSecPlus_E_6;
	[HideInInspector]
	public float MpSecPlus_E_7;
	[HideInInspector]
	public float MpSecPlus_E_8;
	[HideInInspector]
	public float MpSecPlus_E_9;
	[HideInInspector]
	public float MpSecPlus_E_10;
	[HideInInspector]
	public float MpSecPlus_E_11;
	[HideInInspector]
	public float MpSecPlus_E_12;
	/// <summary>
	/// Twelve D and twelve E contributions that Update adds into Buff_HpSecPlus each frame.
	/// </summary>
	[HideInInspector]
	public float HpSecPlus_D_1;
	[HideInInspector]
	public float HpSecPlus_D_2;
	[HideInInspector]
	public float HpSecPlus_D_3;
	[HideInInspector]
	public float HpSecPlus_D_4;
	[HideInInspector]
	public float HpSecPlus_D_5;
	[HideInInspector]
	public float HpSecPlus_D_6;
	[HideInInspector]
	public float HpSecPlus_D_7;
	[HideInInspector]
	public float HpSecPlus_D_8;
	[HideInInspector]
	public float HpSecPlus_D_9;
	[HideInInspector]
	public float HpSecPlus_D_10;
	[HideInInspector]
	public float HpSecPlus_D_11;
	[HideInInspector]
	public float HpSecPlus_D_12;
	[HideInInspector]
	public float HpSecPlus_E_1;
	[HideInInspector]
	public float HpSecPlus_E_2;
	[HideInInspector]
	public float HpSecPlus_E_3;
	[HideInInspector]
	public float HpSecPlus_E_4;
	[HideInInspector]
	public float HpSecPlus_E_5;
	[HideInInspector]
	public float HpSecPlus_E_6;
	[HideInInspector]
	public float HpSecPlus_E_7;
	[HideInInspector]
	public float HpSecPlus_E_8;
	[HideInInspector]
	public float HpSecPlus_E_9;
	[HideInInspector]
	public float HpSecPlus_E_10;
	[HideInInspector]
	public float HpSecPlus_E_11;
	[HideInInspector]
	public float HpSecPlus_E_12;
	/// <summary>
	/// Update adds these twelve into Buff_MpMax each frame.
	/// </summary>
	[HideInInspector]
	public float MpMax_C_1;
	[HideInInspector]
	public float MpMax_C_2;
	[HideInInspector]
	public float MpMax_C_3;
	[HideInInspector]
	public float MpMax_C_4;
	[HideInInspector]
	public float MpMax_C_5;
	[HideInInspector]
	public float MpMax_C_6;
	[HideInInspector]
	public float MpMax_C_7;
	[HideInInspector]
	public float MpMax_C_8;
	[HideInInspector]
	public float MpMax_C_9;
	[HideInInspector]
	public float MpMax_C_10;
	[HideInInspector]
	public float MpMax_C_11;
	[HideInInspector]
	public float MpMax_C_12;
	/// <summary>
	/// Update adds these twelve into Buff_HpMax each frame.
	/// </summary>
	[HideInInspector]
	public float HpMax_D_1;
	[HideInInspector]
	public float HpMax_D_2;
	[HideInInspector]
	public float HpMax_D_3;
	[HideInInspector]
	public float HpMax_D_4;
	[HideInInspector]
	public float HpMax_D_5;
	[HideInInspector]
	public float HpMax_D_6;
	[HideInInspector]
	public float HpMax_D_7;
	[HideInInspector]
	public float HpMax_D_8;
	[HideInInspector]
	public float HpMax_D_9;
	[HideInInspector]
	public float HpMax_D_10;
	[HideInInspector]
	public float HpMax_D_11;
	[HideInInspector]
	public float HpMax_D_12;
	/// <summary>
	/// Overwritten on every Update with the sum of its source fields, so a value written here from
	/// elsewhere lasts at most until the next frame.
	/// </summary>
	[HideInInspector]
	public float Buff_HpMax;
	[HideInInspector]
	public float Buff_MpMax;
	[HideInInspector]
	public float Buff_HpSecPlus;
	[HideInInspector]
	public float Buff_MpSecPlus;
	[HideInInspector]
	public float Buff_Attack;
	[HideInInspector]
	public float Buff_Move_Force;
	[HideInInspector]
	public float Buff_Move_Speed;
	[HideInInspector]
	public float Buff_Jump;
	/// <summary>
	/// These three start at 1 rather than 0, unlike the summed Buff_ totals; none of them is saved.
	/// </summary>
	[HideInInspector]
	public float Buff_EXP = 1;
	[HideInInspector]
	public float Backstab = 1;
	[HideInInspector]
	public float ItemEffect = 1;
	[HideInInspector]
	public float Buff_MpUse;
	[HideInInspector]
	public float temp_HpMax;
	[HideInInspector]
	public float temp_MpMax;
	[HideInInspector]
	public float temp_Attack;
	[HideInInspector]
	public float temp_Heal;
	[HideInInspector]
	public float temp_Move_Force;
	[HideInInspector]
	public float temp_Move_Speed;
	[HideInInspector]
	public float temp_Jump;
	/// <summary>
	/// Runtime-only values; neither save method includes them.
	/// </summary>
	[HideInInspector]
	public float minusMP_plusHP;
	[HideInInspector]
	public float minusHP_plusMP;

	/// <summary>
	/// Stage-time flags that live only in memory and are not written to either save.
	/// </summary>
	[HideInInspector]
	public bool Moving;
	[HideInInspector]
	public bool Spawner_M_Follow;
	[HideInInspector]
	public bool SkullReborn;
	[HideInInspector]
	public bool WorkTogether;
	[HideInInspector]
	public bool SyouMei_One;
	[HideInInspector]
	public bool DieBonus_C;
	[HideInInspector]
	public bool DieBonus_D;
	[HideInInspector]
	public bool Die_Minions_Bonus;
	[HideInInspector]
	public bool KillBonus_C;
	[HideInInspector]
	public bool KillBonus_D;
	[HideInInspector]
	public bool Kill_Enemy_Bonus;
	[HideInInspector]
	public bool MpMax_Over_Time;
	[HideInInspector]
	public bool HpMax_Over_Time;
	public bool Stage_M_PlusMpMax;
	public bool Stage_M_PlusHpMax;
	public bool Stage_E_PlusMpMax;
	public bool Stage_E_PlusHpMax;

	/// <summary>
	/// Per-stage targets and counters, kept in memory only.
	/// </summary>
	public int Stage_Target;
	public int Stage_Target_Boss = 999;
	public int Stage_Kill;
	public int Stage_Kill_boss;
	public int SkullReborn_LV;

	public int enemy_total;
	public int enemies_in_stage;
	public int minions_in_stage;
	public int UseSkill_in_stage;

	/// <summary>
	/// Starts at 1 and is not saved.
	/// </summary>
	[HideInInspector]
	public float WorkTogether_f = 1;

	public bool No_Confused;
	public bool No_Knockback;
	public bool No_Dragging;
	public bool No_Freezing;
	public bool No_Burning;
	public bool No_Poisoning;
	public bool No_Bleeding;

	/// <summary>
	/// Status durations and levels; none of these is saved.
	/// </summary>
	public float Knockback_Time;
	public float Dragging_Time;
	public float Freez_Time;
	[HideInInspector]
	public float Burning_Time;
	[HideInInspector]
	public float Poisoning_Time;
	[HideInInspector]
	public float Bleeding_Time;

	public int Fire_LV;
	public int Poison_LV;
	public int Bleeding_LV;

	public bool Knockback;
	public bool Dragging;
	public bool Freezing;
	public bool Burning;
	public bool Poisoning;
	public bool Bleeding;

	/// <summary>
	/// Awake sets this to true only after it found and loaded player_data.txt; no method in this
	/// class sets it back to false.
	/// </summary>
	public bool GM_MOD_See;
	public bool Use_Ten;
	public bool ACHIEVEMENT_See;
	public bool SaveDataArimasu;

	/// <summary>
	/// Unity calls this once when the object loads, before any Update, so other components can use
	/// instance after their own Awake has run only if this one has already gone first.
	/// </summary>
	private void Awake()
	{

		// インスタンスがNULLの場合は、インスタンスに自分を代入し、かつ自分自身を破壊されたくないオブジェクトに設定する。
		if (instance == null)
		{
			// The GameObject is renamed so it can be told apart from scene copies.
			instance = this;
			this.name = "最初的遊戲管理";
			// Passing the component moves its whole GameObject out of scene unloading, so its
			// fields keep their values between scenes.
			DontDestroyOnLoad(this);
		}
		// 既に自分以外のインスタンスが代入されていた場合は、混乱防止のために自分自身を削除する。
		else if (this != instance)
		{
			Destroy(this.gameObject);
		}

		// Runs after either branch above. Destroy only takes effect after the current update loop,
		// so a duplicate reads the save into its own fields before it is removed. Only the player
		// file is read here; the card file is read through CardDataLoad.
		if (File.Exists(Application.persistentDataPath + "/player_data.txt"))
		{
			PlayerDataLoad();
			SaveDataArimasu = true;
		}
	}

	/// <summary>
	/// Maps a click count to an MP-use factor that drops by 0.1 for every 500 clicks and stops at
	/// 0.5 from 2500 upward. The checks go from the highest threshold down, so each count lands in
	/// exactly one branch: 1700 fails 2500 and 2000, passes 1500 and yields 0.7, while 499, 0 or a
	/// negative count yields 1. The result is written through ref into the caller's UseMp field.
	/// </summary>
	void Skill_Click(int SkillClick, ref float SkillMP)
	{
		if (SkillClick >= 2500)
		{
			SkillMP = 0.5f;
		}
		else if (SkillClick >= 2000)
		{
			SkillMP = 0.6f;
		}
		else if (SkillClick >= 1500)
		{
			SkillMP = 0.7f;
		}
		else if (SkillClick >= 1000)
		{
			SkillMP = 0.8f;
		}
		else if (SkillClick >= 500)
		{
			SkillMP = 0.9f;
		}
		else
		{
			SkillMP = 1;
		}
	}

	/// <summary>
	/// Called from Update every frame. X and Y each mark one card cell, and pressing A or Z while
	/// one of those cells is selected exchanges the two cards' data, refreshes their sprites,
	/// records the new slot contents and saves. Pressing A or Z with the selection elsewhere, or
	/// any frame outside the Readying status, drops both picks.
	/// </summary>
	public void UseButtonSwapCard()
	{
		// The whole exchange only runs while the UI manager reports Readying; any other status
		// falls to the reset branch at the end.
		if (UIManager.UI_instance.Game_Status == UIManager.G_Status.Readying)
		{
			// The X press keeps its own marker, so choosing X again only replaces the first pick
			// and leaves the Y pick alone.
			if (Input.GetButtonDown("X") || Input.GetKeyDown(KeyCode.X))
			{
				// A null temp_obj leaves any earlier X choice in place, so the line below can
				// reuse the previous cell.
				if (temp_obj != null)
				{
					instance.X_obj = instance.temp_obj;
				}
				if (X_obj != null)
				{
					// Takes the first DragAndDropItem found under the chosen cell and flags it as
					// the X card.
					firstItem = instance.X_obj.GetComponentInChildren<DragAndDropItem>();

					firstItem.use_X = true;
					firstItem.use_Y = false;

					// The X cell's slot name goes into second_in_ABCDE, following the crosswise
					// naming described on those fields.
					second_in_ABCDE = X_obj.GetComponentInChildren<DragAndDropCell>().in_ABCDE;
				}
			}

			// Mirror of the X branch: picks the Y card and stores its cell's slot name in
			// first_in_ABCDE.
			if (Input.GetButtonDown("Y") || Input.GetKeyDown(KeyCode.Y))
			{
				if (temp_obj != null)
				{
					instance.Y_obj = instance.temp_obj;
				}
				if (Y_obj != null)
				{
					secondItem = instance.Y_obj.GetComponentInChildren<DragAndDropItem>();

					secondItem.use_Y = true;
					secondItem.use_X = false;

					first_in_ABCDE = Y_obj.GetComponentInChildren<DragAndDropCell>().in_ABCDE;
				}
			}


			// Confirming only counts while the focused UI object is one of the two chosen cells;
			// the else branch below treats the same buttons as a cancel.
			if (EventSystem.current.currentSelectedGameObject == X_obj || EventSystem.current.currentSelectedGameObject == Y_obj)
			{
				// firstItem is tested with Unity's object-to-bool conversion, which is false for
				// null or destroyed objects, and secondItem with a null check. A uses GetButton,
				// which is true on every frame it is held, but since both items are cleared right
				// after a swap a held A cannot repeat it until X and Y are chosen again.
				if ((Input.GetButton("A") || Input.GetKeyDown(KeyCode.Z)) && firstItem && secondItem != null)
				{
					// Step one of the exchange: copy every card field of the first item, including
					// the LvUpNeedSoul reference, into the scratch fields.
					temp_NO = firstItem.card_number;
					temp_LV = firstItem.card_LV;
					temp_HPmax = firstItem.card_HPmax;
					temp_MPmax = firstItem.card_MPmax;
					temp_HEAL_f = firstItem.card_HEAL_f;
					temp_ATK = firstItem.card_ATK;
					temp_ATK_Force_f = firstItem.card_ATK_Force_f;
					temp_MOVE = firstItem.card_MOVE;
					temp_MP = firstItem.card_MP_int;
					temp_Up = firstItem.LvUpNeedSoul;

					// Step two: the first item takes all ten values from the second; this is why
					// step one had to happen first.
					firstItem.card_number = secondItem.card_number;
					firstItem.card_LV = secondItem.card_LV;
					firstItem.card_HPmax = secondItem.card_HPmax;
					firstItem.card_MPmax = secondItem.card_MPmax;
					firstItem.card_HEAL_f = secondItem.card_HEAL_f;
					firstItem.card_ATK = secondItem.card_ATK;
					firstItem.card_ATK_Force_f = secondItem.card_ATK_Force_f;
					firstItem.card_MOVE = secondItem.card_MOVE;
					firstItem.card_MP_int = secondItem.card_MP_int;
					firstItem.LvUpNeedSoul = secondItem.LvUpNeedSoul;

					// Step three: the second item receives the saved copies, completing the
					// exchange of number, level, stats, MP and level-up array.
					secondItem.card_number = temp_NO;
					secondItem.card_LV = temp_LV;
					secondItem.card_HPmax = temp_HPmax;
					secondItem.card_MPmax = temp_MPmax;
					secondItem.card_HEAL_f = temp_HEAL_f;
					secondItem.card_ATK = temp_ATK;
					secondItem.card_ATK_Force_f = temp_ATK_Force_f;
					secondItem.card_MOVE = temp_MOVE;
					secondItem.card_MP_int = temp_MP;
					secondItem.LvUpNeedSoul = temp_Up;

					// card_number indexes the minions_NO sprite arrays, so each number has to stay
					// within the item's array length, with 0 as an ordinary index.
					firstItem.myimage.sprite = firstItem.minions_NO[firstItem.card_number];
					secondItem.myimage.sprite = secondItem.minions_NO[secondItem.card_number];

					// The swap sound always comes from an AudioSource under the X cell.
					X_obj.GetComponentInChildren<AudioSource>().Play();
					// f_s_ABCDE handles swapped cards with a non-zero number and f_s_ZZZ those
					// numbered 0, so between them both cells' slot fields are updated; each call
					// also writes both save files.
					f_s_ABCDE();
					f_s_ZZZ();
					// Both cards play the Swap animation trigger after their data has been
					// updated.
					firstItem.card_animation.SetTrigger("Swap");
					secondItem.card_animation.SetTrigger("Swap");

					// Clears the marker flags so neither card still shows as picked.
					firstItem.use_X = false;
					firstItem.use_Y = false;
					secondItem.use_Y = false;
					secondItem.use_X = false;

					// Clearing the picks ends the swap; a new one needs a fresh X and Y press.
					instance.X_obj = null;
					instance.Y_obj = null;
					firstItem = null;
					secondItem = null;
				}
			}
			else if (Input.GetButton("A") || Input.GetKeyDown(KeyCode.Z))
			{
				// Cancel path: the markers are only reset when both items exist, but the picks are
				// cleared in every case.
				if (firstItem && secondItem != null)
				{
					firstItem.use_X = false;
					firstItem.use_Y = false;
					secondItem.use_Y = false;
					secondItem.use_X = false;
				}

				instance.X_obj = null;
				instance.Y_obj = null;
				firstItem = null;
				secondItem = null;
			}
		}
		else
		{
			// Outside Readying the picks are cleared on every frame, so a half-made selection
			// never carries over into another status.
			if (firstItem && secondItem != null)
			{
				firstItem.use_X = false;
				firstItem.use_Y = false;
				secondItem.use_Y = false;
				secondItem.use_X = false;
			}

			instance.X_obj = null;
			instance.Y_obj = null;
			firstItem = null;
			secondItem = null;
		}
	}

	/// <summary>
	/// Records post-swap cards whose number is non-zero. Example: X cell "B", Y cell "T_03".
	/// firstItem now holds the old Y card; first_T_01toT_12 finds no T_ name in "B", Buff_B becomes
	/// true and first_AtoE fills Buff_B_*. secondItem, with first_in_ABCDE "T_03", fills T_03_*
	/// through second_T_01toT_12 and sets no Buff flag. Both files are then saved.
	/// </summary>
	public void f_s_ABCDE()
	{
		// Both slot methods run, because only one of them can match a given slot name; a T_ name
		// just sets no Buff flag.
		if (firstItem.card_number != 0)
		{
			first_T_01toT_12();

			if (second_in_ABCDE == "A")
			{
				Buff_A = true;
			}
			if (second_in_ABCDE == "B")
			{
				Buff_B = true;
			}
			if (second_in_ABCDE == "C")
			{
				Buff_C = true;
			}
			if (second_in_ABCDE == "D")
			{
				Buff_D = true;
			}
			if (second_in_ABCDE == "E")
			{
				Buff_E = true;
			}
			first_AtoE();
		}

		// Handled on its own, so a swap where both cards are non-zero updates both slots here, and
		// f_s_ZZZ then finds nothing to do.
		if (secondItem.card_number != 0)
		{
			second_T_01toT_12();

			if (first_in_ABCDE == "A")
			{
				Buff_A = true;
			}
			if (first_in_ABCDE == "B")
			{
				Buff_B = true;
			}
			if (first_in_ABCDE == "C")
			{
				Buff_C = true;
			}
			if (first_in_ABCDE == "D")
			{
				Buff_D = true;
			}
			if (first_in_ABCDE == "E")
			{
				Buff_E = true;
			}
			second_AtoE();
		}

		// Card slots first, then player data; both files are rewritten on every call.
		CardDataSave();
		PlayerDataSave();
	}

	/// <summary>
	/// Counterpart of f_s_ABCDE for cards numbered 0. The zero card's fields are still copied into
	/// the slot, and the slot's Buff flag is cleared, so a lettered slot that now holds card 0
	/// stops counting as filled. Both files are saved again even when neither card is 0.
	/// </summary>
	public void f_s_ZZZ()
	{
		// The second card is checked first here, the reverse of f_s_ABCDE; the two checks touch
		// different slots, so the order doesn't change the result.
		if (secondItem.card_number == 0)
		{
			second_T_01toT_12();

			if (first_in_ABCDE == "A")
			{
				Buff_A = false;
			}
			if (first_in_ABCDE == "B")
			{
				Buff_B = false;
			}
			if (first_in_ABCDE == "C")
			{
				Buff_C = false;
			}
			if (first_in_ABCDE == "D")
			{
				Buff_D = false;
			}
			if (first_in_ABCDE == "E")
			{
				Buff_E = false;
			}
			second_AtoE();
		}

		if (firstItem.card_number == 0)
		{
			first_T_01toT_12();

			if (second_in_ABCDE == "A")
			{
				Buff_A = false;
			}
			if (second_in_ABCDE == "B")
			{
				Buff_B = false;
			}
			if (second_in_ABCDE == "C")
			{
				Buff_C = false;
			}
			if (second_in_ABCDE == "D")
			{
				Buff_D = false;
			}
			if (second_in_ABCDE == "E")
			{
				Buff_E = false;
			}
			first_AtoE();
		}

		CardDataSave();
		PlayerDataSave();
	}

	/// <summary>
	/// Copies firstItem into the lettered slot named by second_in_ABCDE. The name is a single
	/// string, so at most one branch matches, and a T_ name matches none. The Up field takes the
	/// item's array reference, not a copy.
	/// </summary>
	public void first_AtoE()
	{
		if (second_in_ABCDE == "A")
		{
			Buff_A_NO = firstItem.card_number;
			Buff_A_LV = firstItem.card_LV;
			Buff_A_HPmax = firstItem.card_HPmax;
			Buff_A_MPmax = firstItem.card_MPmax;
			Buff_A_HEAL_f = firstItem.card_HEAL_f;
			Buff_A_ATK = firstItem.card_ATK;
			Buff_A_ATK_Force_f = firstItem.card_ATK_Force_f;
			Buff_A_MOVE = firstItem.card_MOVE;
			Buff_A_MP = firstItem.card_MP_int;
			Buff_A_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "B")
		{
			Buff_B_NO = firstItem.card_number;
			Buff_B_LV = firstItem.card_LV;
			Buff_B_HPmax = firstItem.card_HPmax;
			Buff_B_MPmax = firstItem.card_MPmax;
			Buff_B_HEAL_f = firstItem.card_HEAL_f;
			Buff_B_ATK = firstItem.card_ATK;
			Buff_B_ATK_Force_f = firstItem.card_ATK_Force_f;
			Buff_B_MOVE = firstItem.card_MOVE;
			Buff_B_MP = firstItem.card_MP_int;
			Buff_B_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "C")
		{
			Buff_C_NO = firstItem.card_number;
			Buff_C_LV = firstItem.card_LV;
			Buff_C_HPmax = firstItem.card_HPmax;
			Buff_C_MPmax = firstItem.card_MPmax;
			Buff_C_HEAL_f = firstItem.card_HEAL_f;
			Buff_C_ATK = firstItem.card_ATK;
			Buff_C_ATK_Force_f = firstItem.card_ATK_Force_f;
			Buff_C_MOVE = firstItem.card_MOVE;
			Buff_C_MP = firstItem.card_MP_int;
			Buff_C_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "D")
		{
			Buff_D_NO = firstItem.card_number;
			Buff_D_LV = firstItem.card_LV;
			Buff_D_HPmax = firstItem.card_HPmax;
			Buff_D_MPmax = firstItem.card_MPmax;
			Buff_D_HEAL_f = firstItem.card_HEAL_f;
			Buff_D_ATK = firstItem.card_ATK;
			Buff_D_ATK_Force_f = firstItem.card_ATK_Force_f;
			Buff_D_MOVE = firstItem.card_MOVE;
			Buff_D_MP = firstItem.card_MP_int;
			Buff_D_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "E")
		{
			Buff_E_NO = firstItem.card_number;
			Buff_E_LV = firstItem.card_LV;
			Buff_E_HPmax = firstItem.card_HPmax;
			Buff_E_MPmax = firstItem.card_MPmax;
			Buff_E_HEAL_f = firstItem.card_HEAL_f;
			Buff_E_ATK = firstItem.card_ATK;
			Buff_E_ATK_Force_f = firstItem.card_ATK_Force_f;
			Buff_E_MOVE = firstItem.card_MOVE;
			Buff_E_MP = firstItem.card_MP_int;
			Buff_E_Up = firstItem.LvUpNeedSoul;
		}
	}

	/// <summary>
	/// Mirror of first_AtoE for secondItem, keyed by first_in_ABCDE.
	/// </summary>
	public void second_AtoE()
	{
		if (first_in_ABCDE == "A")
		{
			Buff_A_NO = secondItem.card_number;
			Buff_A_LV = secondItem.card_LV;
			Buff_A_HPmax = secondItem.card_HPmax;
			Buff_A_MPmax = secondItem.card_MPmax;
			Buff_A_HEAL_f = secondItem.card_HEAL_f;
			Buff_A_ATK = secondItem.card_ATK;
			Buff_A_ATK_Force_f = secondItem.card_ATK_Force_f;
			Buff_A_MOVE = secondItem.card_MOVE;
			Buff_A_MP = secondItem.card_MP_int;
			Buff_A_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "B")
		{
			Buff_B_NO = secondItem.card_number;
			Buff_B_LV = secondItem.card_LV;
			Buff_B_HPmax = secondItem.card_HPmax;
			Buff_B_MPmax = secondItem.card_MPmax;
			Buff_B_HEAL_f = secondItem.card_HEAL_f;
			Buff_B_ATK = secondItem.card_ATK;
			Buff_B_ATK_Force_f = secondItem.card_ATK_Force_f;
			Buff_B_MOVE = secondItem.card_MOVE;
			Buff_B_MP = secondItem.card_MP_int;
			Buff_B_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "C")
		{
			Buff_C_NO = secondItem.card_number;
			Buff_C_LV = secondItem.card_LV;
			Buff_C_HPmax = secondItem.card_HPmax;
			Buff_C_MPmax = secondItem.card_MPmax;
			Buff_C_HEAL_f = secondItem.card_HEAL_f;
			Buff_C_ATK = secondItem.card_ATK;
			Buff_C_ATK_Force_f = secondItem.card_ATK_Force_f;
			Buff_C_MOVE = secondItem.card_MOVE;
			Buff_C_MP = secondItem.card_MP_int;
			Buff_C_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "D")
		{
			Buff_D_NO = secondItem.card_number;
			Buff_D_LV = secondItem.card_LV;
			Buff_D_HPmax = secondItem.card_HPmax;
			Buff_D_MPmax = secondItem.card_MPmax;
			Buff_D_HEAL_f = secondItem.card_HEAL_f;
			Buff_D_ATK = secondItem.card_ATK;
			Buff_D_ATK_Force_f = secondItem.card_ATK_Force_f;
			Buff_D_MOVE = secondItem.card_MOVE;
			Buff_D_MP = secondItem.card_MP_int;
			Buff_D_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "E")
		{
			Buff_E_NO = secondItem.card_number;
			Buff_E_LV = secondItem.card_LV;
			Buff_E_HPmax = secondItem.card_HPmax;
			Buff_E_MPmax = secondItem.card_MPmax;
			Buff_E_HEAL_f = secondItem.card_HEAL_f;
			Buff_E_ATK = secondItem.card_ATK;
			Buff_E_ATK_Force_f = secondItem.card_ATK_Force_f;
			Buff_E_MOVE = secondItem.card_MOVE;
			Buff_E_MP = secondItem.card_MP_int;
			Buff_E_Up = secondItem.LvUpNeedSoul;
		}
	}

	/// <summary>
	/// Same ten-field copy as first_AtoE, for the T_01 to T_12 slots; a lettered slot name matches
	/// none of these branches, which is why callers run both methods.
	/// </summary>
	public void first_T_01toT_12()
	{
		if (second_in_ABCDE == "T_01")
		{
			T_01_NO = firstItem.card_number;
			T_01_LV = firstItem.card_LV;
			T_01_HPmax = firstItem.card_HPmax;
			T_01_MPmax = firstItem.card_MPmax;
			T_01_HEAL_f = firstItem.card_HEAL_f;
			T_01_ATK = firstItem.card_ATK;
			T_01_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_01_MOVE = firstItem.card_MOVE;
			T_01_MP = firstItem.card_MP_int;
			T_01_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_02")
		{
			T_02_NO = firstItem.card_number;
			T_02_LV = firstItem.card_LV;
			T_02_HPmax = firstItem.card_HPmax;
			T_02_MPmax = firstItem.card_MPmax;
			T_02_HEAL_f = firstItem.card_HEAL_f;
			T_02_ATK = firstItem.card_ATK;
			T_02_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_02_MOVE = firstItem.card_MOVE;
			T_02_MP = firstItem.card_MP_int;
			T_02_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_03")
		{
			T_03_NO = firstItem.card_number;
			T_03_LV = firstItem.card_LV;
			T_03_HPmax = firstItem.card_HPmax;
			T_03_MPmax = firstItem.card_MPmax;
			T_03_HEAL_f = firstItem.card_HEAL_f;
			T_03_ATK = firstItem.card_ATK;
			T_03_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_03_MOVE = firstItem.card_MOVE;
			T_03_MP = firstItem.card_MP_int;
			T_03_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_04")
		{
			T_04_NO = firstItem.card_number;
			T_04_LV = firstItem.card_LV;
			T_04_HPmax = firstItem.card_HPmax;
			T_04_MPmax = firstItem.card_MPmax;
			T_04_HEAL_f = firstItem.card_HEAL_f;
			T_04_ATK = firstItem.card_ATK;
			T_04_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_04_MOVE = firstItem.card_MOVE;
			T_04_MP = firstItem.card_MP_int;
			T_04_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_05")
		{
			T_05_NO = firstItem.card_number;
			T_05_LV = firstItem.card_LV;
			T_05_HPmax = firstItem.card_HPmax;
			T_05_MPmax = firstItem.card_MPmax;
			T_05_HEAL_f = firstItem.card_HEAL_f;
			T_05_ATK = firstItem.card_ATK;
			T_05_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_05_MOVE = firstItem.card_MOVE;
			T_05_MP = firstItem.card_MP_int;
			T_05_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_06")
		{
			T_06_NO = firstItem.card_number;
			T_06_LV = firstItem.card_LV;
			T_06_HPmax = firstItem.card_HPmax;
			T_06_MPmax = firstItem.card_MPmax;
			T_06_HEAL_f = firstItem.card_HEAL_f;
			T_06_ATK = firstItem.card_ATK;
			T_06_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_06_MOVE = firstItem.card_MOVE;
			T_06_MP = firstItem.card_MP_int;
			T_06_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_07")
		{
			T_07_NO = firstItem.card_number;
			T_07_LV = firstItem.card_LV;
			T_07_HPmax = firstItem.card_HPmax;
			T_07_MPmax = firstItem.card_MPmax;
			T_07_HEAL_f = firstItem.card_HEAL_f;
			T_07_ATK = firstItem.card_ATK;
			T_07_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_07_MOVE = firstItem.card_MOVE;
			T_07_MP = firstItem.card_MP_int;
			T_07_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_08")
		{
			T_08_NO = firstItem.card_number;
			T_08_LV = firstItem.card_LV;
			T_08_HPmax = firstItem.card_HPmax;
			T_08_MPmax = firstItem.card_MPmax;
			T_08_HEAL_f = firstItem.card_HEAL_f;
			T_08_ATK = firstItem.card_ATK;
			T_08_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_08_MOVE = firstItem.card_MOVE;
			T_08_MP = firstItem.card_MP_int;
			T_08_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_09")
		{
			T_09_NO = firstItem.card_number;
			T_09_LV = firstItem.card_LV;
			T_09_HPmax = firstItem.card_HPmax;
			T_09_MPmax = firstItem.card_MPmax;
			T_09_HEAL_f = firstItem.card_HEAL_f;
			T_09_ATK = firstItem.card_ATK;
			T_09_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_09_MOVE = firstItem.card_MOVE;
			T_09_MP = firstItem.card_MP_int;
			T_09_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_10")
		{
			T_10_NO = firstItem.card_number;
			T_10_LV = firstItem.card_LV;
			T_10_HPmax = firstItem.card_HPmax;
			T_10_MPmax = firstItem.card_MPmax;
			T_10_HEAL_f = firstItem.card_HEAL_f;
			T_10_ATK = firstItem.card_ATK;
			T_10_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_10_MOVE = firstItem.card_MOVE;
			T_10_MP = firstItem.card_MP_int;
			T_10_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_11")
		{
			T_11_NO = firstItem.card_number;
			T_11_LV = firstItem.card_LV;
			T_11_HPmax = firstItem.card_HPmax;
			T_11_MPmax = firstItem.card_MPmax;
			T_11_HEAL_f = firstItem.card_HEAL_f;
			T_11_ATK = firstItem.card_ATK;
			T_11_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_11_MOVE = firstItem.card_MOVE;
			T_11_MP = firstItem.card_MP_int;
			T_11_Up = firstItem.LvUpNeedSoul;
		}
		if (second_in_ABCDE == "T_12")
		{
			T_12_NO = firstItem.card_number;
			T_12_LV = firstItem.card_LV;
			T_12_HPmax = firstItem.card_HPmax;
			T_12_MPmax = firstItem.card_MPmax;
			T_12_HEAL_f = firstItem.card_HEAL_f;
			T_12_ATK = firstItem.card_ATK;
			T_12_ATK_Force_f = firstItem.card_ATK_Force_f;
			T_12_MOVE = firstItem.card_MOVE;
			T_12_MP = firstItem.card_MP_int;
			T_12_Up = firstItem.LvUpNeedSoul;
		}
	}

	/// <summary>
	/// Mirror of first_T_01toT_12 for secondItem, keyed by first_in_ABCDE.
	/// </summary>
	public void second_T_01toT_12()
	{
		if (first_in_ABCDE == "T_01")
		{
			T_01_NO = secondItem.card_number;
			T_01_LV = secondItem.card_LV;
			T_01_HPmax = secondItem.card_HPmax;
			T_01_MPmax = secondItem.card_MPmax;
			T_01_HEAL_f = secondItem.card_HEAL_f;
			T_01_ATK = secondItem.card_ATK;
			T_01_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_01_MOVE = secondItem.card_MOVE;
			T_01_MP = secondItem.card_MP_int;
			T_01_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_02")
		{
			T_02_NO = secondItem.card_number;
			T_02_LV = secondItem.card_LV;
			T_02_HPmax = secondItem.card_HPmax;
			T_02_MPmax = secondItem.card_MPmax;
			T_02_HEAL_f = secondItem.card_HEAL_f;
			T_02_ATK = secondItem.card_ATK;
			T_02_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_02_MOVE = secondItem.card_MOVE;
			T_02_MP = secondItem.card_MP_int;
			T_02_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_03")
		{
			T_03_NO = secondItem.card_number;
			T_03_LV = secondItem.card_LV;
			T_03_HPmax = secondItem.card_HPmax;
			T_03_MPmax = secondItem.card_MPmax;
			T_03_HEAL_f = secondItem.card_HEAL_f;
			T_03_ATK = secondItem.card_ATK;
			T_03_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_03_MOVE = secondItem.card_MOVE;
			T_03_MP = secondItem.card_MP_int;
			T_03_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_04")
		{
			T_04_NO = secondItem.card_number;
			T_04_LV = secondItem.card_LV;
			T_04_HPmax = secondItem.card_HPmax;
			T_04_MPmax = secondItem.card_MPmax;
			T_04_HEAL_f = secondItem.card_HEAL_f;
			T_04_ATK = secondItem.card_ATK;
			T_04_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_04_MOVE = secondItem.card_MOVE;
			T_04_MP = secondItem.card_MP_int;
			T_04_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_05")
		{
			T_05_NO = secondItem.card_number;
			T_05_LV = secondItem.card_LV;
			T_05_HPmax = secondItem.card_HPmax;
			T_05_MPmax = secondItem.card_MPmax;
			T_05_HEAL_f = secondItem.card_HEAL_f;
			T_05_ATK = secondItem.card_ATK;
			T_05_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_05_MOVE = secondItem.card_MOVE;
			T_05_MP = secondItem.card_MP_int;
			T_05_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_06")
		{
			T_06_NO = secondItem.card_number;
			T_06_LV = secondItem.card_LV;
			T_06_HPmax = secondItem.card_HPmax;
			T_06_MPmax = secondItem.card_MPmax;
			T_06_HEAL_f = secondItem.card_HEAL_f;
			T_06_ATK = secondItem.card_ATK;
			T_06_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_06_MOVE = secondItem.card_MOVE;
			T_06_MP = secondItem.card_MP_int;
			T_06_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_07")
		{
			T_07_NO = secondItem.card_number;
			T_07_LV = secondItem.card_LV;
			T_07_HPmax = secondItem.card_HPmax;
			T_07_MPmax = secondItem.card_MPmax;
			T_07_HEAL_f = secondItem.card_HEAL_f;
			T_07_ATK = secondItem.card_ATK;
			T_07_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_07_MOVE = secondItem.card_MOVE;
			T_07_MP = secondItem.card_MP_int;
			T_07_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_08")
		{
			T_08_NO = secondItem.card_number;
			T_08_LV = secondItem.card_LV;
			T_08_HPmax = secondItem.card_HPmax;
			T_08_MPmax = secondItem.card_MPmax;
			T_08_HEAL_f = secondItem.card_HEAL_f;
			T_08_ATK = secondItem.card_ATK;
			T_08_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_08_MOVE = secondItem.card_MOVE;
			T_08_MP = secondItem.card_MP_int;
			T_08_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_09")
		{
			T_09_NO = secondItem.card_number;
			T_09_LV = secondItem.card_LV;
			T_09_HPmax = secondItem.card_HPmax;
			T_09_MPmax = secondItem.card_MPmax;
			T_09_HEAL_f = secondItem.card_HEAL_f;
			T_09_ATK = secondItem.card_ATK;
			T_09_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_09_MOVE = secondItem.card_MOVE;
			T_09_MP = secondItem.card_MP_int;
			T_09_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_10")
		{
			T_10_NO = secondItem.card_number;
			T_10_LV = secondItem.card_LV;
			T_10_HPmax = secondItem.card_HPmax;
			T_10_MPmax = secondItem.card_MPmax;
			T_10_HEAL_f = secondItem.card_HEAL_f;
			T_10_ATK = secondItem.card_ATK;
			T_10_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_10_MOVE = secondItem.card_MOVE;
			T_10_MP = secondItem.card_MP_int;
			T_10_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_11")
		{
			T_11_NO = secondItem.card_number;
			T_11_LV = secondItem.card_LV;
			T_11_HPmax = secondItem.card_HPmax;
			T_11_MPmax = secondItem.card_MPmax;
			T_11_HEAL_f = secondItem.card_HEAL_f;
			T_11_ATK = secondItem.card_ATK;
			T_11_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_11_MOVE = secondItem.card_MOVE;
			T_11_MP = secondItem.card_MP_int;
			T_11_Up = secondItem.LvUpNeedSoul;
		}
		if (first_in_ABCDE == "T_12")
		{
			T_12_NO = secondItem.card_number;
			T_12_LV = secondItem.card_LV;
			T_12_HPmax = secondItem.card_HPmax;
			T_12_MPmax = secondItem.card_MPmax;
			T_12_HEAL_f = secondItem.card_HEAL_f;
			T_12_ATK = secondItem.card_ATK;
			T_12_ATK_Force_f = secondItem.card_ATK_Force_f;
			T_12_MOVE = secondItem.card_MOVE;
			T_12_MP = secondItem.card_MP_int;
			T_12_Up = secondItem.LvUpNeedSoul;
		}
	}

	/// <summary>
	/// Runs once per frame: handles the swap input first, then rebuilds the totals from scratch, so
	/// a total always reflects the per-slot fields as they stand in that frame.
	/// </summary>
	private void Update()
	{
		UseButtonSwapCard();

		// Sum of the twelve D contributions; e.g. only HpMax_D_3 = 10 and HpMax_D_7 = 5 gives 15.
		Buff_HpMax
		= HpMax_D_1
		+ HpMax_D_2
		+ HpMax_D_3
		+ HpMax_D_4
		+ HpMax_D_5
		+ HpMax_D_6
		+ HpMax_D_7
		+ HpMax_D_8
		+ HpMax_D_9
		+ HpMax_D_10
		+ HpMax_D_11
		+ HpMax_D_12;

		// Sum of the twelve C contributions to maximum MP.
		Buff_MpMax
		= MpMax_C_1
		+ MpMax_C_2
		+ MpMax_C_3
		+ MpMax_C_4
		+ MpMax_C_5
		+ MpMax_C_6
		+ MpMax_C_7
		+ MpMax_C_8
		+ MpMax_C_9
		+ MpMax_C_10
		+ MpMax_C_11
		+ MpMax_C_12;

		// Adds both the D and the E series, twenty-four terms in all, so regeneration can come
		// from either group of slots.
		Buff_HpSecPlus
		= HpSecPlus_D_1
		+ HpSecPlus_D_2
		+ HpSecPlus_D_3
		+ HpSecPlus_D_4
		+ HpSecPlus_D_5
		+ HpSecPlus_D_6
		+ HpSecPlus_D_7
		+ HpSecPlus_D_8
		+ HpSecPlus_D_9
		+ HpSecPlus_D_10
		+ HpSecPlus_D_11
		+ HpSecPlus_D_12

		+ HpSecPlus_E_1
		+ HpSecPlus_E_2
		+ HpSecPlus_E_3
		+ HpSecPlus_E_4
		+ HpSecPlus_E_5
		+ HpSecPlus_E_6
		+ HpSecPlus_E_7
		+ HpSecPlus_E_8
		+ HpSecPlus_E_9
		+ HpSecPlus_E_10
		+ HpSecPlus_E_11
		+ HpSecPlus_E_12;

		// Adds the C and E series, twenty-four terms, into the MP regeneration total.
		Buff_MpSecPlus
		= MpSecPlus_C_1
		+ MpSecPlus_C_2
		+ MpSecPlus_C_3
		+ MpSecPlus_C_4
		+ MpSecPlus_C_5
		+ MpSecPlus_C_6
		+ MpSecPlus_C_7
		+ MpSecPlus_C_8
		+ MpSecPlus_C_9
		+ MpSecPlus_C_10
		+ MpSecPlus_C_11
		+ MpSecPlus_C_12

		+ MpSecPlus_E_1
		+ MpSecPlus_E_2
		+ MpSecPlus_E_3
		+ MpSecPlus_E_4
		+ MpSecPlus_E_5
		+ MpSecPlus_E_6
		+ MpSecPlus_E_7
		+ MpSecPlus_E_8
		+ MpSecPlus_E_9
		+ MpSecPlus_E_10
		+ MpSecPlus_E_11
		+ MpSecPlus_E_12;

		// Rewrites all five UseMp fields each frame from their click counters, e.g. a
		// MainHand_Click of 2600 sets MainHandSkill_UseMp to 0.5.
		Skill_Click(MainHand_Click, ref MainHandSkill_UseMp);
		Skill_Click(OffHand_Click, ref OffHandSkill_UseMp);
		Skill_Click(Head_Click, ref HeadSkill_UseMp);
		Skill_Click(Body_Click, ref BodySkill_UseMp);
		Skill_Click(Legs_Click, ref LegsSkill_UseMp);
	}

	/// <summary>
	/// Copies the persisted fields into a new PlayerData and writes it to player_data.txt. Any
	/// field that should survive a restart has to appear here, in PlayerData and in PlayerDataLoad.
	/// Arrays are passed by reference, but JSON serialization records their contents as they are at
	/// this moment.
	/// </summary>
	public void PlayerDataSave()
	{

		// Player_P's members are flattened into top-level player_ entries rather than saved as a
		// nested struct.
		var PlayerDataResource = new PlayerData
		{
			Stronghold_now = Stronghold_now,
			Stronghold_max = Stronghold_max,
			Red_now = Red_now,
			Red_max = Red_max,
			Orange_now = Orange_now,
			Orange_max = Orange_max,
			Yellow_now = Yellow_now,
			Yellow_max = Yellow_max,
			Green_now = Green_now,
			Green_max = Green_max,
			Blue_now = Blue_now,
			Blue_max = Blue_max,
			Indigo_now = Indigo_now,
			Indigo_max = Indigo_max,
			Violet_now = Violet_now,
			Violet_max = Violet_max,
			Skip_Story = Skip_Story,
			Skip_Training = Skip_Training,
			Skip_LvUp = Skip_LvUp,
			Skip_T_CardAdd = Skip_T_CardAdd,
			Skip_D_CardAdd = Skip_D_CardAdd,
			Skip_New_CardAdd = Skip_New_CardAdd,
			Skip_Cage = Skip_Cage,
			Skip_Secret_Room = Skip_Secret_Room,
			Skip_Red = Skip_Red,
			Skip_Orange = Skip_Orange,
			Skip_Yellow = Skip_Yellow,
			Skip_Green = Skip_Green,
			Skip_Blue = Skip_Blue,
			Skip_Indigo = Skip_Indigo,
			Skip_Violet = Skip_Violet,
			Stronghold_Clear = Stronghold_Clear,
			Red_Clear = Red_Clear,
			Orange_Clear = Orange_Clear,
			Yellow_Clear = Yellow_Clear,
			Green_Clear = Green_Clear,
			Blue_Clear = Blue_Clear,
			Indigo_Clear = Indigo_Clear,
			Violet_Clear = Violet_Clear,
			World_Country = World_Country,
			Get_Ending = Get_Ending,
			Use_DLC_01 = Use_DLC_01,
			TopCard = TopCard,
			DownCard = DownCard,
			minions_total = minions_total,
			Stronghold_LV = Stronghold_LV,
			player_LV = Player_P.player_LV,
			player_LVMax = Player_P.player_LVMax,
			player_EXP = Player_P.player_EXP,
			player_HpNow = Player_P.player_HpNow,
			player_HpMax = Player_P.player_HpMax,
			player_MpNow = Player_P.player_MpNow,
			player_MpMax = Player_P.player_MpMax,
			player_Attack = Player_P.player_Attack,
			player_Heal = Player_P.player_Heal,
			player_Move_Force = Player_P.player_Move_Force,
			player_Move_Speed = Player_P.player_Move_Speed,
			player_Jump = Player_P.player_Jump,
			SoulCount = Player_P.SoulCount,
			DeathCount = Player_P.DeathCount,
			MainHand_Click = MainHand_Click,
			OffHand_Click = OffHand_Click,
			Head_Click = Head_Click,
			Body_Click = Body_Click,
			Legs_Click = Legs_Click,
			MainHandSkill_UseMp = MainHandSkill_UseMp,
			OffHandSkill_UseMp = OffHandSkill_UseMp,
			HeadSkill_UseMp = HeadSkill_UseMp,
			BodySkill_UseMp = BodySkill_UseMp,
			LegsSkill_UseMp = LegsSkill_UseMp,
			HpSecPlus = HpSecPlus,
			MpSecPlus = MpSecPlus,
			Player_Language = Player_Language,
			Game_Resolution = Game_Resolution,
			Game_Quality = Game_Quality,
			Game_Sound_volume = Game_Sound_volume,
			Game_BGM_volume = Game_BGM_volume,
			Game_SE_volume = Game_SE_volume,
			TotalPlay_time_f = TotalPlay_time_f,
			Total_KillsEnemy_i = Total_KillsEnemy_i,
			GoodVibes_1 = GoodVibes_1,
			GoodVibes_2 = GoodVibes_2,
			GoodVibes_3 = GoodVibes_3,
			GoodVibes_4 = GoodVibes_4,
			GoodVibes_5 = GoodVibes_5,
			GoodVibes_6 = GoodVibes_6,
			GoodVibes_7 = GoodVibes_7,
			Player_ACHIEVEMENT_switch = Player_ACHIEVEMENT_switch,
		Aoe_Skill_1 = Aoe_Skill_1,
		Aoe_Skill_2 = Aoe_Skill_2,
		Aoe_Skill_3 = Aoe_Skill_3,
		Aoe_Skill_4 = Aoe_Skill_4,
		Aoe_Skill_5 = Aoe_Skill_5,

		M_Stage_0 = M_Stage_0,
		M_Stage_1 = M_Stage_1,
		M_Stage_2 = M_Stage_2,
		M_Stage_3 = M_Stage_3,
		M_Stage_4 = M_Stage_4,
		M_Stage_5 = M_Stage_5,
		M_Stage_6 = M_Stage_6,
		M_Stage_7 = M_Stage_7,
		Use_Skill_0 = Use_Skill_0,
		Use_Skill_1 = Use_Skill_1,
		Use_Skill_2 = Use_Skill_2,
		Use_Skill_3 = Use_Skill_3,
		Use_Skill_4 = Use_Skill_4,
		Use_Skill_5 = Use_Skill_5,
		Use_Skill_6 = Use_Skill_6,
		Use_Skill_7 = Use_Skill_7,
		HIDDEN_CatPaw = HIDDEN_CatPaw,
		HIDDEN_SkullReborn = HIDDEN_SkullReborn,

		minions_All_Lv3 = minions_All_Lv3,
		minions_All_Lv4 = minions_All_Lv4,
		minions_All_Lv5 = minions_All_Lv5,
		only_Minions_Clear = only_Minions_Clear,
		only_Maou_Clear = only_Maou_Clear,
		HIDDEN_Crystal_01_Red = HIDDEN_Crystal_01_Red,
		HIDDEN_Crystal_02_Orange = HIDDEN_Crystal_02_Orange,
		HIDDEN_Crystal_03_Yellow = HIDDEN_Crystal_03_Yellow,
		HIDDEN_Crystal_04_Green = HIDDEN_Crystal_04_Green,
		HIDDEN_Crystal_05_Blue = HIDDEN_Crystal_05_Blue,
		HIDDEN_Crystal_06_Indigo = HIDDEN_Crystal_06_Indigo,
		HIDDEN_Crystal_07_Violet = HIDDEN_Crystal_07_Violet
	};
		// JSON, then encryption, then write. The StreamWriter constructor with only a path
		// replaces any existing file, and the Base64 output is plain ASCII.
		string saveString = JsonUtility.ToJson(PlayerDataResource);
		StreamWriter writer = new StreamWriter(Path.Combine(Application.persistentDataPath, "player_data.txt"));
		// The same key string is passed to DecryptString in PlayerDataLoad; the two must stay
		// identical or every later load fails.
		writer.Write(EncryptString(saveString, "SAVE_ENCRYPTION_KEY"));
		writer.Close();
	}

	/// <summary>
	/// Reads, decrypts and parses player_data.txt, then copies every entry back into the fields.
	/// The StreamReader constructor throws FileNotFoundException when the file is missing, which is
	/// why Awake checks it exists first.
	/// </summary>
	public void PlayerDataLoad()
	{
		var reader = new StreamReader(Path.Combine(Application.persistentDataPath, "player_data.txt"));
		var message = reader.ReadToEnd();
		reader.Close();
		// DecryptString logs and returns an empty string instead of throwing when the text is not
		// valid Base64 or not valid ciphertext.
		message = DecryptString(message, "SAVE_ENCRYPTION_KEY");
		var playerdataResource = new PlayerData();
		playerdataResource = JsonUtility.FromJson<PlayerData>(message);

		// Every array field is replaced by the saved array, so array lengths after a load are
		// those from the file, not from the field initializers.
		Stronghold_now = playerdataResource.Stronghold_now;
		Stronghold_max = playerdataResource.Stronghold_max;
		Red_now = playerdataResource.Red_now;
		Red_max = playerdataResource.Red_max;
		Orange_now = playerdataResource.Orange_now;
		Orange_max = playerdataResource.Orange_max;
		Yellow_now = playerdataResource.Yellow_now;
		Yellow_max = playerdataResource.Yellow_max;
		Green_now = playerdataResource.Green_now;
		Green_max = playerdataResource.Green_max;
		Blue_now = playerdataResource.Blue_now;
		Blue_max = playerdataResource.Blue_max;
		Indigo_now = playerdataResource.Indigo_now;
		Indigo_max = playerdataResource.Indigo_max;
		Violet_now = playerdataResource.Violet_now;
		Violet_max = playerdataResource.Violet_max;
		Skip_Story = playerdataResource.Skip_Story;
		Skip_Training = playerdataResource.Skip_Training;
		Skip_LvUp = playerdataResource.Skip_LvUp;
		Skip_T_CardAdd = playerdataResource.Skip_T_CardAdd;
		Skip_D_CardAdd = playerdataResource.Skip_D_CardAdd;
		Skip_New_CardAdd = playerdataResource.Skip_New_CardAdd;
		Skip_Cage = playerdataResource.Skip_Cage;
		Skip_Secret_Room = playerdataResource.Skip_Secret_Room;
		Skip_Red = playerdataResource.Skip_Red;
		Skip_Orange = playerdataResource.Skip_Orange;
		Skip_Yellow = playerdataResource.Skip_Yellow;
		Skip_Green = playerdataResource.Skip_Green;
		Skip_Blue = playerdataResource.Skip_Blue;
		Skip_Indigo = playerdataResource.Skip_Indigo;
		Skip_Violet = playerdataResource.Skip_Violet;
		Stronghold_Clear = playerdataResource.Stronghold_Clear;
		Red_Clear = playerdataResource.Red_Clear;
		Orange_Clear = playerdataResource.Orange_Clear;
		Yellow_Clear = playerdataResource.Yellow_Clear;
		Green_Clear = playerdataResource.Green_Clear;
		Blue_Clear = playerdataResource.Blue_Clear;
		Indigo_Clear = playerdataResource.Indigo_Clear;
		Violet_Clear = playerdataResource.Violet_Clear;
		World_Country = playerdataResource.World_Country;
		Get_Ending = playerdataResource.Get_Ending;
		Use_DLC_01 = playerdataResource.Use_DLC_01;
		TopCard = playerdataResource.TopCard;
		DownCard = playerdataResource.DownCard;
		minions_total = playerdataResource.minions_total;
		Stronghold_LV = playerdataResource.Stronghold_LV;
		// Player_P is a field, not a property, so setting its members here changes the stored
		// struct itself instead of a temporary copy.
		Player_P.player_LV = playerdataResource.player_LV;
		Player_P.player_LVMax = playerdataResource.player_LVMax;
		Player_P.player_EXP = playerdataResource.player_EXP;
		Player_P.player_HpNow = playerdataResource.player_HpNow;
		Player_P.player_HpMax = playerdataResource.player_HpMax;
		Player_P.player_MpNow = playerdataResource.player_MpNow;
		Player_P.player_MpMax = playerdataResource.player_MpMax;
		Player_P.player_Attack = playerdataResource.player_Attack;
		Player_P.player_Heal = playerdataResource.player_Heal;
		Player_P.player_Move_Force = playerdataResource.player_Move_Force;
		Player_P.player_Move_Speed = playerdataResource.player_Move_Speed;
		Player_P.player_Jump = playerdataResource.player_Jump;
		Player_P.SoulCount = playerdataResource.SoulCount;
		Player_P.DeathCount = playerdataResource.DeathCount;
		MainHand_Click = playerdataResource.MainHand_Click;
		OffHand_Click = playerdataResource.OffHand_Click;
		Head_Click = playerdataResource.Head_Click;
		Body_Click = playerdataResource.Body_Click;
		Legs_Click = playerdataResource.Legs_Click;
		MainHandSkill_UseMp = playerdataResource.MainHandSkill_UseMp;
		OffHandSkill_UseMp = playerdataResource.OffHandSkill_UseMp;
		HeadSkill_UseMp = playerdataResource.HeadSkill_UseMp;
		BodySkill_UseMp = playerdataResource.BodySkill_UseMp;
		LegsSkill_UseMp = playerdataResource.LegsSkill_UseMp;
		HpSecPlus = playerdataResource.HpSecPlus;
		MpSecPlus = playerdataResource.MpSecPlus;
		Player_Language = playerdataResource.Player_Language;
		Game_Resolution = playerdataResource.Game_Resolution;
		Game_Quality = playerdataResource.Game_Quality;
		Game_Sound_volume = playerdataResource.Game_Sound_volume;
		Game_BGM_volume = playerdataResource.Game_BGM_volume;
		Game_SE_volume = playerdataResource.Game_SE_volume;
		TotalPlay_time_f = playerdataResource.TotalPlay_time_f;
		Total_KillsEnemy_i = playerdataResource.Total_KillsEnemy_i;
		GoodVibes_1 = playerdataResource.GoodVibes_1;
		GoodVibes_2 = playerdataResource.GoodVibes_2;
		GoodVibes_3 = playerdataResource.GoodVibes_3;
		GoodVibes_4 = playerdataResource.GoodVibes_4;
		GoodVibes_5 = playerdataResource.GoodVibes_5;
		GoodVibes_6 = playerdataResource.GoodVibes_6;
		GoodVibes_7 = playerdataResource.GoodVibes_7;
		Player_ACHIEVEMENT_switch = playerdataResource.Player_ACHIEVEMENT_switch;
		Aoe_Skill_1 = playerdataResource.Aoe_Skill_1;
		Aoe_Skill_2 = playerdataResource.Aoe_Skill_2;
		Aoe_Skill_3 = playerdataResource.Aoe_Skill_3;
		Aoe_Skill_4 = playerdataResource.Aoe_Skill_4;
		Aoe_Skill_5 = playerdataResource.Aoe_Skill_5;

		M_Stage_0 = playerdataResource.M_Stage_0;
		M_Stage_1 = playerdataResource.M_Stage_1;
		M_Stage_2 = playerdataResource.M_Stage_2;
		M_Stage_3 = playerdataResource.M_Stage_3;
		M_Stage_4 = playerdataResource.M_Stage_4;
		M_Stage_5 = playerdataResource.M_Stage_5;
		M_Stage_6 = playerdataResource.M_Stage_6;
		M_Stage_7 = playerdataResource.M_Stage_7;
		Use_Skill_0 = playerdataResource.Use_Skill_0;
		Use_Skill_1 = playerdataResource.Use_Skill_1;
		Use_Skill_2 = playerdataResource.Use_Skill_2;
		Use_Skill_3 = playerdataResource.Use_Skill_3;
		Use_Skill_4 = playerdataResource.Use_Skill_4;
		Use_Skill_5 = playerdataResource.Use_Skill_5;
		Use_Skill_6 = playerdataResource.Use_Skill_6;
		Use_Skill_7 = playerdataResource.Use_Skill_7;
		HIDDEN_CatPaw = playerdataResource.HIDDEN_CatPaw;
		HIDDEN_SkullReborn = playerdataResource.HIDDEN_SkullReborn;

		minions_All_Lv3 = playerdataResource.minions_All_Lv3;
		minions_All_Lv4 = playerdataResource.minions_All_Lv4;
		minions_All_Lv5 = playerdataResource.minions_All_Lv5;
		only_Minions_Clear = playerdataResource.only_Minions_Clear;
		only_Maou_Clear = playerdataResource.only_Maou_Clear;
		HIDDEN_Crystal_01_Red = playerdataResource.HIDDEN_Crystal_01_Red;
		HIDDEN_Crystal_02_Orange = playerdataResource.HIDDEN_Crystal_02_Orange;
		HIDDEN_Crystal_03_Yellow = playerdataResource.HIDDEN_Crystal_03_Yellow;
		HIDDEN_Crystal_04_Green = playerdataResource.HIDDEN_Crystal_04_Green;
		HIDDEN_Crystal_05_Blue = playerdataResource.HIDDEN_Crystal_05_Blue;
		HIDDEN_Crystal_06_Indigo = playerdataResource.HIDDEN_Crystal_06_Indigo;
		HIDDEN_Crystal_07_Violet = playerdataResource.HIDDEN_Crystal_07_Violet;
	}

	/// <summary>
	/// Snapshot of the Lv_max arrays plus all twelve T_ slots and five Buff_ slots, each with its
	/// occupancy flag and ten card fields, written to card_data.txt in the same encrypted form as
	/// the player save.
	/// </summary>
	public void CardDataSave()
	{

		var cardManager = new CardManager
		{
			Lv_max3 = Lv_max3,
			Lv_max4 = Lv_max4,
			Lv_max5 = Lv_max5,
			T_01 = T_01,
			T_01_NO = T_01_NO,
			T_01_LV = T_01_LV,
			T_01_HPmax = T_01_HPmax,
			T_01_MPmax = T_01_MPmax,
			T_01_HEAL_f = T_01_HEAL_f,
			T_01_ATK = T_01_ATK,
			T_01_ATK_Force_f = T_01_ATK_Force_f,
			T_01_MOVE = T_01_MOVE,
			T_01_MP = T_01_MP,
			T_01_Up = T_01_Up,

			T_02 = T_02,
			T_02_NO = T_02_NO,
			T_02_LV = T_02_LV,
			T_02_HPmax = T_02_HPmax,
			T_02_MPmax = T_02_MPmax,
			T_02_HEAL_f = T_02_HEAL_f,
			T_02_ATK = T_02_ATK,
			T_02_ATK_Force_f = T_02_ATK_Force_f,
			T_02_MOVE = T_02_MOVE,
			T_02_MP = T_02_MP,
			T_02_Up = T_02_Up,
			T_03 = T_03,
			T_03_NO = T_03_NO,
			T_03_LV = T_03_LV,
			T_03_HPmax = T_03_HPmax,
			T_03_MPmax = T_03_MPmax,
			T_03_HEAL_f = T_03_HEAL_f,
			T_03_ATK = T_03_ATK,
			T_03_ATK_Force_f = T_03_ATK_Force_f,
			T_03_MOVE = T_03_MOVE,
			T_03_MP = T_03_MP,
			T_03_Up = T_03_Up,

			T_04 = T_04,
			T_04_NO = T_04_NO,
			T_04_LV = T_04_LV,
			T_04_HPmax = T_04_HPmax,
			T_04_MPmax = T_04_MPmax,
			T_04_HEAL_f = T_04_HEAL_f,
			T_04_ATK = T_04_ATK,
			T_04_ATK_Force_f = T_04_ATK_Force_f,
			T_04_MOVE = T_04_MOVE,
			T_04_MP = T_04_MP,
			T_04_Up = T_04_Up,
			T_05 = T_05,
			T_05_NO = T_05_NO,
			T_05_LV = T_05_LV,
			T_05_HPmax = T_05_HPmax,
			T_05_MPmax = T_05_MPmax,
			T_05_HEAL_f = T_05_HEAL_f,
			T_05_ATK = T_05_ATK,
			T_05_ATK_Force_f = T_05_ATK_Force_f,
			T_05_MOVE = T_05_MOVE,
			T_05_MP = T_05_MP,
			T_05_Up = T_05_Up,

			T_06 = T_06,
			T_06_NO = T_06_NO,
			T_06_LV = T_06_LV,
			T_06_HPmax = T_06_HPmax,
			T_06_MPmax = T_06_MPmax,
			T_06_HEAL_f = T_06_HEAL_f,
			T_06_ATK = T_06_ATK,
			T_06_ATK_Force_f = T_06_ATK_Force_f,
			T_06_MOVE = T_06_MOVE,
			T_06_MP = T_06_MP,
			T_06_Up = T_06_Up,
			T_07 = T_07,
			T_07_NO = T_07_NO,
			T_07_LV = T_07_LV,
			T_07_HPmax = T_07_HPmax,
			T_07_MPmax = T_07_MPmax,
			T_07_HEAL_f = T_07_HEAL_f,
			T_07_ATK = T_07_ATK,
			T_07_ATK_Force_f = T_07_ATK_Force_f,
			T_07_MOVE = T_07_MOVE,
			T_07_MP = T_07_MP,
			T_07_Up = T_07_Up,

			T_08 = T_08,
			T_08_NO = T_08_NO,
			T_08_LV = T_08_LV,
			T_08_HPmax = T_08_HPmax,
			T_08_MPmax = T_08_MPmax,
			T_08_HEAL_f = T_08_HEAL_f,
			T_08_ATK = T_08_ATK,
			T_08_ATK_Force_f = T_08_ATK_Force_f,
			T_08_MOVE = T_08_MOVE,
			T_08_MP = T_08_MP,
			T_08_Up = T_08_Up,
			T_09 = T_09,
			T_09_NO = T_09_NO,
			T_09_LV = T_09_LV,
			T_09_HPmax = T_09_HPmax,
			T_09_MPmax = T_09_MPmax,
			T_09_HEAL_f = T_09_HEAL_f,
			T_09_ATK = T_09_ATK,
			T_09_ATK_Force_f = T_09_ATK_Force_f,
			T_09_MOVE = T_09_MOVE,
			T_09_MP = T_09_MP,
			T_09_Up = T_09_Up,

			T_10 = T_10,
			T_10_NO = T_10_NO,
			T_10_LV = T_10_LV,
			T_10_HPmax = T_10_HPmax,
			T_10_MPmax = T_10_MPmax,
			T_10_HEAL_f = T_10_HEAL_f,
			T_10_ATK = T_10_ATK,
			T_10_ATK_Force_f = T_10_ATK_Force_f,
			T_10_MOVE = T_10_MOVE,
			T_10_MP = T_10_MP,
			T_10_Up = T_10_Up,
			T_11 = T_11,
			T_11_NO = T_11_NO,
			T_11_LV = T_11_LV,
			T_11_HPmax = T_11_HPmax,
			T_11_MPmax = T_11_MPmax,
			T_11_HEAL_f = T_11_HEAL_f,
			T_11_ATK = T_11_ATK,
			T_11_ATK_Force_f = T_11_ATK_Force_f,
			T_11_MOVE = T_11_MOVE,
			T_11_MP = T_11_MP,
			T_11_Up = T_11_Up,

			T_12 = T_12,
			T_12_NO = T_12_NO,
			T_12_LV = T_12_LV,
			T_12_HPmax = T_12_HPmax,
			T_12_MPmax = T_12_MPmax,
			T_12_HEAL_f = T_12_HEAL_f,
			T_12_ATK = T_12_ATK,
			T_12_ATK_Force_f = T_12_ATK_Force_f,
			T_12_MOVE = T_12_MOVE,
			T_12_MP = T_12_MP,
			T_12_Up = T_12_Up,

			Buff_A = Buff_A,
			Buff_A_NO = Buff_A_NO,
			Buff_A_LV = Buff_A_LV,
			Buff_A_HPmax = Buff_A_HPmax,
			Buff_A_MPmax = Buff_A_MPmax,
			Buff_A_HEAL_f = Buff_A_HEAL_f,
			Buff_A_ATK = Buff_A_ATK,
			Buff_A_ATK_Force_f = Buff_A_ATK_Force_f,
			Buff_A_MOVE = Buff_A_MOVE,
			Buff_A_MP = Buff_A_MP,
			Buff_A_Up = Buff_A_Up,
			Buff_B = Buff_B,
			Buff_B_NO = Buff_B_NO,
			Buff_B_LV = Buff_B_LV,
			Buff_B_HPmax = Buff_B_HPmax,
			Buff_B_MPmax = Buff_B_MPmax,
			Buff_B_HEAL_f = Buff_B_HEAL_f,
			Buff_B_ATK = Buff_B_ATK,
			Buff_B_ATK_Force_f = Buff_B_ATK_Force_f,
			Buff_B_MOVE = Buff_B_MOVE,
			Buff_B_MP = Buff_B_MP,
			Buff_B_Up = Buff_B_Up,
			Buff_C = Buff_C,
			Buff_C_NO = Buff_C_NO,
			Buff_C_LV = Buff_C_LV,
			Buff_C_HPmax = Buff_C_HPmax,
			Buff_C_MPmax = Buff_C_MPmax,
			Buff_C_HEAL_f = Buff_C_HEAL_f,
			Buff_C_ATK = Buff_C_ATK,
			Buff_C_ATK_Force_f = Buff_C_ATK_Force_f,
			Buff_C_MOVE = Buff_C_MOVE,
			Buff_C_MP = Buff_C_MP,
			Buff_C_Up = Buff_C_Up,
			Buff_D = Buff_D,
			Buff_D_NO = Buff_D_NO,
			Buff_D_LV = Buff_D_LV,
			Buff_D_HPmax = Buff_D_HPmax,
			Buff_D_MPmax = Buff_D_MPmax,
			Buff_D_HEAL_f = Buff_D_HEAL_f,
			Buff_D_ATK = Buff_D_ATK,
			Buff_D_ATK_Force_f = Buff_D_ATK_Force_f,
			Buff_D_MOVE = Buff_D_MOVE,
			Buff_D_MP = Buff_D_MP,
			Buff_D_Up = Buff_D_Up,
			Buff_E = Buff_E,
			Buff_E_NO = Buff_E_NO,
			Buff_E_LV = Buff_E_LV,
			Buff_E_HPmax = Buff_E_HPmax,
			Buff_E_MPmax = Buff_E_MPmax,
			Buff_E_HEAL_f = Buff_E_HEAL_f,
			Buff_E_ATK = Buff_E_ATK,
			Buff_E_ATK_Force_f = Buff_E_ATK_Force_f,
			Buff_E_MOVE = Buff_E_MOVE,
			Buff_E_MP = Buff_E_MP,
			Buff_E_Up = Buff_E_Up
		};
		// Same JSON, encryption and overwrite steps as PlayerDataSave, with the same key string.
		string saveString = JsonUtility.ToJson(cardManager);
		StreamWriter writer = new StreamWriter(Path.Combine(Application.persistentDataPath, "card_data.txt"));
		writer.Write(EncryptString(saveString, "SAVE_ENCRYPTION_KEY"));
		writer.Close();
	}

	/// <summary>
	/// Reverse of CardDataSave. No existence check happens here, so the caller needs card_data.txt
	/// to be present, since the StreamReader constructor throws if it is missing.
	/// </summary>
	public void CardDataLoad()
	{
		var reader = new StreamReader(Path.Combine(Application.persistentDataPath, "card_data.txt"));
		var message = reader.ReadToEnd();
		reader.Close();
		// A failed decrypt comes back as an empty string, with the error logged by DecryptString.
		message = DecryptString(message, "SAVE_ENCRYPTION_KEY");
		var cardManager = new CardManager();
		cardManager = JsonUtility.FromJson<CardManager>(message);

		// The Lv_max arrays from the file replace the 13-entry defaults.
		Lv_max3 = cardManager.Lv_max3;
		Lv_max4 = cardManager.Lv_max4;
		Lv_max5 = cardManager.Lv_max5;
		T_01 = cardManager.T_01;
		T_01_NO = cardManager.T_01_NO;
		T_01_LV = cardManager.T_01_LV;
		T_01_HPmax = cardManager.T_01_HPmax;
		T_01_MPmax = cardManager.T_01_MPmax;
		T_01_HEAL_f = cardManager.T_01_HEAL_f;
		T_01_ATK = cardManager.T_01_ATK;
		T_01_ATK_Force_f = cardManager.T_01_ATK_Force_f;
		T_01_MOVE = cardManager.T_01_MOVE;
		T_01_MP = cardManager.T_01_MP;
		T_01_Up = cardManager.T_01_Up;
		T_02 = cardManager.T_02;
		T_02_NO = cardManager.T_02_NO;
		T_02_LV = cardManager.T_02_LV;
		T_02_HPmax = cardManager.T_02_HPmax;
		T_02_MPmax = cardManager.T_02_MPmax;
		T_02_HEAL_f = cardManager.T_02_HEAL_f;
		T_02_ATK = cardManager.T_02_ATK;
		T_02_ATK_Force_f = cardManager.T_02_ATK_Force_f;
		T_02_MOVE = cardManager.T_02_MOVE;
		T_02_MP = cardManager.T_02_MP;
		T_02_Up = cardManager.T_02_Up;
		T_03 = cardManager.T_03;
		T_03_NO = cardManager.T_03_NO;
		T_03_LV = cardManager.T_03_LV;
		T_03_HPmax = cardManager.T_03_HPmax;
		T_03_MPmax = cardManager.T_03_MPmax;
		T_03_HEAL_f = cardManager.T_03_HEAL_f;
		T_03_ATK = cardManager.T_03_ATK;
		T_03_ATK_Force_f = cardManager.T_03_ATK_Force_f;
		T_03_MOVE = cardManager.T_03_MOVE;
		T_03_MP = cardManager.T_03_MP;
		T_03_Up = cardManager.T_03_Up;

		T_04 = cardManager.T_04;
		T_04_NO = cardManager.T_04_NO;
		T_04_LV = cardManager.T_04_LV;
		T_04_HPmax = cardManager.T_04_HPmax;
		T_04_MPmax = cardManager.T_04_MPmax;
		T_04_HEAL_f = cardManager.T_04_HEAL_f;
		T_04_ATK = cardManager.T_04_ATK;
		T_04_ATK_Force_f = cardManager.T_04_ATK_Force_f;
		T_04_MOVE = cardManager.T_04_MOVE;
		T_04_MP = cardManager.T_04_MP;
		T_04_Up = cardManager.T_04_Up;
		T_05 = cardManager.T_05;
		T_05_NO = cardManager.T_05_NO;
		T_05_LV = cardManager.T_05_LV;
		T_05_HPmax = cardManager.T_05_HPmax;
		T_05_MPmax = cardManager.T_05_MPmax;
		T_05_HEAL_f = cardManager.T_05_HEAL_f;
		T_05_ATK = cardManager.T_05_ATK;
		T_05_ATK_Force_f = cardManager.T_05_ATK_Force_f;
		T_05_MOVE = cardManager.T_05_MOVE;
		T_05_MP = cardManager.T_05_MP;
		T_05_Up = cardManager.T_05_Up;

		T_06 = cardManager.T_06;
		T_06_NO = cardManager.T_06_NO;
		T_06_LV = cardManager.T_06_LV;
		T_06_HPmax = cardManager.T_06_HPmax;
		T_06_MPmax = cardManager.T_06_MPmax;
		T_06_HEAL_f = cardManager.T_06_HEAL_f;
		T_06_ATK = cardManager.T_06_ATK;
		T_06_ATK_Force_f = cardManager.T_06_ATK_Force_f;
		T_06_MOVE = cardManager.T_06_MOVE;
		T_06_MP = cardManager.T_06_MP;
		T_06_Up = cardManager.T_06_Up;
		T_07 = cardManager.T_07;
		T_07_NO = cardManager.T_07_NO;
		T_07_LV = cardManager.T_07_LV;
		T_07_HPmax = cardManager.T_07_HPmax;
		T_07_MPmax = cardManager.T_07_MPmax;
		T_07_HEAL_f = cardManager.T_07_HEAL_f;
		T_07_ATK = cardManager.T_07_ATK;
		T_07_ATK_Force_f = cardManager.T_07_ATK_Force_f;
		T_07_MOVE = cardManager.T_07_MOVE;
		T_07_MP = cardManager.T_07_MP;
		T_07_Up = cardManager.T_07_Up;

		T_08 = cardManager.T_08;
		T_08_NO = cardManager.T_08_NO;
		T_08_LV = cardManager.T_08_LV;
		T_08_HPmax = cardManager.T_08_HPmax;
		T_08_MPmax = cardManager.T_08_MPmax;
		T_08_HEAL_f = cardManager.T_08_HEAL_f;
		T_08_ATK = cardManager.T_08_ATK;
		T_08_ATK_Force_f = cardManager.T_08_ATK_Force_f;
		T_08_MOVE = cardManager.T_08_MOVE;
		T_08_MP = cardManager.T_08_MP;
		T_08_Up = cardManager.T_08_Up;
		T_09 = cardManager.T_09;
		T_09_NO = cardManager.T_09_NO;
		T_09_LV = cardManager.T_09_LV;
		T_09_HPmax = cardManager.T_09_HPmax;
		T_09_MPmax = cardManager.T_09_MPmax;
		T_09_HEAL_f = cardManager.T_09_HEAL_f;
		T_09_ATK = cardManager.T_09_ATK;
		T_09_ATK_Force_f = cardManager.T_09_ATK_Force_f;
		T_09_MOVE = cardManager.T_09_MOVE;
		T_09_MP = cardManager.T_09_MP;
		T_09_Up = cardManager.T_09_Up;

		T_10 = cardManager.T_10;
		T_10_NO = cardManager.T_10_NO;
		T_10_LV = cardManager.T_10_LV;
		T_10_HPmax = cardManager.T_10_HPmax;
		T_10_MPmax = cardManager.T_10_MPmax;
		T_10_HEAL_f = cardManager.T_10_HEAL_f;
		T_10_ATK = cardManager.T_10_ATK;
		T_10_ATK_Force_f = cardManager.T_10_ATK_Force_f;
		T_10_MOVE = cardManager.T_10_MOVE;
		T_10_MP = cardManager.T_10_MP;
		T_10_Up = cardManager.T_10_Up;
		T_11 = cardManager.T_11;
		T_11_NO = cardManager.T_11_NO;
		T_11_LV = cardManager.T_11_LV;
		T_11_HPmax = cardManager.T_11_HPmax;
		T_11_MPmax = cardManager.T_11_MPmax;
		T_11_HEAL_f = cardManager.T_11_HEAL_f;
		T_11_ATK = cardManager.T_11_ATK;
		T_11_ATK_Force_f = cardManager.T_11_ATK_Force_f;
		T_11_MOVE = cardManager.T_11_MOVE;
		T_11_MP = cardManager.T_11_MP;
		T_11_Up = cardManager.T_11_Up;

		T_12 = cardManager.T_12;
		T_12_NO = cardManager.T_12_NO;
		T_12_LV = cardManager.T_12_LV;
		T_12_HPmax = cardManager.T_12_HPmax;
		T_12_MPmax = cardManager.T_12_MPmax;
		T_12_HEAL_f = cardManager.T_12_HEAL_f;
		T_12_ATK = cardManager.T_12_ATK;
		T_12_ATK_Force_f = cardManager.T_12_ATK_Force_f;
		T_12_MOVE = cardManager.T_12_MOVE;
		T_12_MP = cardManager.T_12_MP;
		T_12_Up = cardManager.T_12_Up;

		// Buff flags load with the slot data, so a slot saved as empty stays empty after loading.
		Buff_A = cardManager.Buff_A;
		Buff_A_NO = cardManager.Buff_A_NO;
		Buff_A_LV = cardManager.Buff_A_LV;
		Buff_A_HPmax = cardManager.Buff_A_HPmax;
		Buff_A_MPmax = cardManager.Buff_A_MPmax;
		Buff_A_HEAL_f = cardManager.Buff_A_HEAL_f;
		Buff_A_ATK = cardManager.Buff_A_ATK;
		Buff_A_ATK_Force_f = cardManager.Buff_A_ATK_Force_f;
		Buff_A_MOVE = cardManager.Buff_A_MOVE;
		Buff_A_MP = cardManager.Buff_A_MP;
		Buff_A_Up = cardManager.Buff_A_Up;
		Buff_B = cardManager.Buff_B;
		Buff_B_NO = cardManager.Buff_B_NO;
		Buff_B_LV = cardManager.Buff_B_LV;
		Buff_B_HPmax = cardManager.Buff_B_HPmax;
		Buff_B_MPmax = cardManager.Buff_B_MPmax;
		Buff_B_HEAL_f = cardManager.Buff_B_HEAL_f;
		Buff_B_ATK = cardManager.Buff_B_ATK;
		Buff_B_ATK_Force_f = cardManager.Buff_B_ATK_Force_f;
		Buff_B_MOVE = cardManager.Buff_B_MOVE;
		Buff_B_MP = cardManager.Buff_B_MP;
		Buff_B_Up = cardManager.Buff_B_Up;
		Buff_C = cardManager.Buff_C;
		Buff_C_NO = cardManager.Buff_C_NO;
		Buff_C_LV = cardManager.Buff_C_LV;
		Buff_C_HPmax = cardManager.Buff_C_HPmax;
		Buff_C_MPmax = cardManager.Buff_C_MPmax;
		Buff_C_HEAL_f = cardManager.Buff_C_HEAL_f;
		Buff_C_ATK = cardManager.Buff_C_ATK;
		Buff_C_ATK_Force_f = cardManager.Buff_C_ATK_Force_f;
		Buff_C_MOVE = cardManager.Buff_C_MOVE;
		Buff_C_MP = cardManager.Buff_C_MP;
		Buff_C_Up = cardManager.Buff_C_Up;
		Buff_D = cardManager.Buff_D;
		Buff_D_NO = cardManager.Buff_D_NO;
		Buff_D_LV = cardManager.Buff_D_LV;
		Buff_D_HPmax = cardManager.Buff_D_HPmax;
		Buff_D_MPmax = cardManager.Buff_D_MPmax;
		Buff_D_HEAL_f = cardManager.Buff_D_HEAL_f;
		Buff_D_ATK = cardManager.Buff_D_ATK;
		Buff_D_ATK_Force_f = cardManager.Buff_D_ATK_Force_f;
		Buff_D_MOVE = cardManager.Buff_D_MOVE;
		Buff_D_MP = cardManager.Buff_D_MP;
		Buff_D_Up = cardManager.Buff_D_Up;
		Buff_E = cardManager.Buff_E;
		Buff_E_NO = cardManager.Buff_E_NO;
		Buff_E_LV = cardManager.Buff_E_LV;
		Buff_E_HPmax = cardManager.Buff_E_HPmax;
		Buff_E_MPmax = cardManager.Buff_E_MPmax;
		Buff_E_HEAL_f = cardManager.Buff_E_HEAL_f;
		Buff_E_ATK = cardManager.Buff_E_ATK;
		Buff_E_ATK_Force_f = cardManager.Buff_E_ATK_Force_f;
		Buff_E_MOVE = cardManager.Buff_E_MOVE;
		Buff_E_MP = cardManager.Buff_E_MP;
		Buff_E_Up = cardManager.Buff_E_Up;
	}

	/// <summary>
	/// TripleDES＆MD5で暗号化して返す
	/// </summary>
	/// <param name="str">暗号化文字列</param>
	/// <param name="key">暗号化キー</param>
	/// <returns>暗号化された文字列</returns>
	public string EncryptString(string str, string key)
	{
		// The key string is encoded as UTF-8 and hashed with MD5, giving the 16 bytes used as the
		// TripleDES key, a length TripleDES accepts. The same string always yields the same key,
		// which is all DecryptString needs to rebuild it.
		var encoding = new System.Text.UTF8Encoding();
		var md5 = new MD5CryptoServiceProvider();
		var keyHash = md5.ComputeHash(encoding.GetBytes(key));

		var tripleDes = new TripleDESCryptoServiceProvider();
		tripleDes.Key = keyHash;
		// ECB uses no IV, so the key alone is enough to decrypt. PKCS7 pads the input to a whole
		// number of 8-byte blocks: 20 bytes of JSON become 24 bytes of ciphertext and then 32
		// Base64 characters.
		tripleDes.Mode = CipherMode.ECB;
		tripleDes.Padding = PaddingMode.PKCS7;

		var encryptor = tripleDes.CreateEncryptor();
		var bytes = encoding.GetBytes(str);

		byte[] encryptBytes;

		// The finally block clears both providers even if the transform throws; with no catch,
		// that exception still reaches the caller.
		try
		{
			encryptBytes = encryptor.TransformFinalBlock(bytes, 0, bytes.Length);
		}
		finally
		{
			tripleDes.Clear();
			md5.Clear();
		}

		// Base64 turns the binary ciphertext into text that StreamWriter can store and
		// DecryptString can read back.
		return Convert.ToBase64String(encryptBytes);
	}

	/// <summary>
	/// TripleDES＆MD5で復号化して返す
	/// </summary>
	/// <param name="str">復号化文字列</param>
	/// <param name="key">復号化キー</param>
	/// <returns>復号化された文字列</returns>
	public string DecryptString(string str, string key)
	{
		// Builds the same MD5-derived key, ECB mode and PKCS7 padding as EncryptString; changing
		// any of these on one side alone makes every existing save unreadable.
		var encoding = new System.Text.UTF8Encoding();
		var md5 = new MD5CryptoServiceProvider();
		var keyHash = md5.ComputeHash(encoding.GetBytes(key));

		var tripleDes = new TripleDESCryptoServiceProvider();
		tripleDes.Key = keyHash;
		tripleDes.Mode = CipherMode.ECB;
		tripleDes.Padding = PaddingMode.PKCS7;

		var decryptor = tripleDes.CreateDecryptor();

		byte[] bytes, decryptBytes;

		// Bad Base64 input or a padding check that fails after decryption (for example with a
		// different key) lands in the catch, so callers get an empty string and a logged error
		// instead of an exception.
		try
		{
			// デコード
			bytes = Convert.FromBase64String(str);
			// 復号化
			decryptBytes = decryptor.TransformFinalBlock(bytes, 0, bytes.Length);
		}
		catch (Exception e)
		{
			Debug.LogError("DecryptString failed. return empty string." + e.Message);
			return "";
		}
		finally
		{
			// Runs after either the return in the catch or a successful transform, so both
			// providers are always cleared.
			tripleDes.Clear();
			md5.Clear();
		}

		// The decrypted bytes are read back as UTF-8, matching the encoding used before
		// encryption.
		return encoding.GetString(decryptBytes);

	}

}
