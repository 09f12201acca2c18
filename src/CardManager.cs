/// <summary>
/// Holds card slot data as plain public fields, with no methods, constructor or MonoBehaviour base,
/// so it is created with new and other code reads and writes its fields directly. There are twelve
/// numbered slots, T_01 to T_12, and five lettered slots, Buff_A to Buff_E. Each slot owns one
/// field in the same eleven groups: a bool flag, an int NO, an int LV, six float values from HPmax
/// to MOVE, an int MP and an int array Up. Every scalar starts at false or zero. Every array,
/// including the three Lv_max arrays, has no initializer and starts as null.
/// </summary>
public class CardManager
{
    /// <summary>
    /// Lv_max3, Lv_max4 and Lv_max5 stay null until a caller assigns arrays to them, and indexing
    /// them before that throws a NullReferenceException.
    /// </summary>
    public bool[] Lv_max3;
    public bool[] Lv_max4;
    public bool[] Lv_max5;

    /// <summary>
    /// Each group below lists the slots in the same 01 to 12 order. Adding or removing a slot means
    /// touching one field in every group.
    /// </summary>
    public bool T_01 = false;
    public bool T_02 = false;
    public bool T_03 = false;
    public bool T_04 = false;
    public bool T_05 = false;
    public bool T_06 = false;
    public bool T_07 = false;
    public bool T_08 = false;
    public bool T_09 = false;
    public bool T_10 = false;
    public bool T_11 = false;
    public bool T_12 = false;

    /// <summary>
    /// Per-slot ints that start at 0 and are kept separate from the LV group that follows.
    /// </summary>
    public int T_01_NO = 0;
    public int T_02_NO = 0;
    public int T_03_NO = 0;
    public int T_04_NO = 0;
    public int T_05_NO = 0;
    public int T_06_NO = 0;
    public int T_07_NO = 0;
    public int T_08_NO = 0;
    public int T_09_NO = 0;
    public int T_10_NO = 0;
    public int T_11_NO = 0;
    public int T_12_NO = 0;

    public int T_01_LV = 0;
    public int T_02_LV = 0;
    public int T_03_LV = 0;
    public int T_04_LV = 0;
    public int T_05_LV = 0;
    public int T_06_LV = 0;
    public int T_07_LV = 0;
    public int T_08_LV = 0;
    public int T_09_LV = 0;
    public int T_10_LV = 0;
    public int T_11_LV = 0;
    public int T_12_LV = 0;

    /// <summary>
    /// The six float groups from HPmax through MOVE each hold one value per slot, all starting at
    /// 0f.
    /// </summary>
    public float T_01_HPmax = 0;
    public float T_02_HPmax = 0;
    public float T_03_HPmax = 0;
    public float T_04_HPmax = 0;
    public float T_05_HPmax = 0;
    public float T_06_HPmax = 0;
    public float T_07_HPmax = 0;
    public float T_08_HPmax = 0;
    public float T_09_HPmax = 0;
    public float T_10_HPmax = 0;
    public float T_11_HPmax = 0;
    public float T_12_HPmax = 0;

    public float T_01_MPmax = 0;
    public float T_02_MPmax = 0;
    public float T_03_MPmax = 0;
    public float T_04_MPmax = 0;
    public float T_05_MPmax = 0;
    public float T_06_MPmax = 0;
    public float T_07_MPmax = 0;
    public float T_08_MPmax = 0;
    public float T_09_MPmax = 0;
    public float T_10_MPmax = 0;
    public float T_11_MPmax = 0;
    public float T_12_MPmax = 0;

    public float T_01_HEAL_f = 0;
    public float T_02_HEAL_f = 0;
    public float T_03_HEAL_f = 0;
    public float T_04_HEAL_f = 0;
    public float T_05_HEAL_f = 0;
    public float T_06_HEAL_f = 0;
    public float T_07_HEAL_f = 0;
    public float T_08_HEAL_f = 0;
    public float T_09_HEAL_f = 0;
    public float T_10_HEAL_f = 0;
    public float T_11_HEAL_f = 0;
    public float T_12_HEAL_f = 0;

    public float T_01_ATK = 0;
    public float T_02_ATK = 0;
    public float T_03_ATK = 0;
    public float T_04_ATK = 0;
    public float T_05_ATK = 0;
    public float T_06_ATK = 0;
    public float T_07_ATK = 0;
    public float T_08_ATK = 0;
    public float T_09_ATK = 0;
    public float T_10_ATK = 0;
    public float T_11_ATK = 0;
    public float T_12_ATK = 0;

    public float T_01_ATK_Force_f = 0;
    public float T_02_ATK_Force_f = 0;
    public float T_03_ATK_Force_f = 0;
    public float T_04_ATK_Force_f = 0;
    public float T_05_ATK_Force_f = 0;
    public float T_06_ATK_Force_f = 0;
    public float T_07_ATK_Force_f = 0;
    public float T_08_ATK_Force_f = 0;
    public float T_09_ATK_Force_f = 0;
    public float T_10_ATK_Force_f = 0;
    public float T_11_ATK_Force_f = 0;
    public float T_12_ATK_Force_f = 0;

    public float T_01_MOVE = 0;
    public float T_02_MOVE = 0;
    public float T_03_MOVE = 0;
    public float T_04_MOVE = 0;
    public float T_05_MOVE = 0;
    public float T_06_MOVE = 0;
    public float T_07_MOVE = 0;
    public float T_08_MOVE = 0;
    public float T_09_MOVE = 0;
    public float T_10_MOVE = 0;
    public float T_11_MOVE = 0;
    public float T_12_MOVE = 0;

    /// <summary>
    /// MP is an int per slot, unlike the float MPmax group, so it holds only whole numbers.
    /// </summary>
    public int T_01_MP = 0;
    public int T_02_MP = 0;
    public int T_03_MP = 0;
    public int T_04_MP = 0;
    public int T_05_MP = 0;
    public int T_06_MP = 0;
    public int T_07_MP = 0;
    public int T_08_MP = 0;
    public int T_09_MP = 0;
    public int T_10_MP = 0;
    public int T_11_MP = 0;
    public int T_12_MP = 0;

    /// <summary>
    /// Like the Lv_max arrays, each slot's Up array is null until one is assigned.
    /// </summary>
    public int[] T_01_Up;
    public int[] T_02_Up;
    public int[] T_03_Up;
    public int[] T_04_Up;
    public int[] T_05_Up;
    public int[] T_06_Up;
    public int[] T_07_Up;
    public int[] T_08_Up;
    public int[] T_09_Up;
    public int[] T_10_Up;
    public int[] T_11_Up;
    public int[] T_12_Up;

    /// <summary>
    /// The five lettered slots repeat the numbered slots' eleven groups in the same order, with A
    /// to E suffixes instead of numbers.
    /// </summary>
    public bool Buff_A = false;
    public bool Buff_B = false;
    public bool Buff_C = false;
    public bool Buff_D = false;
    public bool Buff_E = false;

    public int Buff_A_NO = 0;
    public int Buff_B_NO = 0;
    public int Buff_C_NO = 0;
    public int Buff_D_NO = 0;
    public int Buff_E_NO = 0;

    public int Buff_A_LV = 0;
    public int Buff_B_LV = 0;
    public int Buff_C_LV = 0;
    public int Buff_D_LV = 0;
    public int Buff_E_LV = 0;

    /// <summary>
    /// Float groups for the lettered slots, all starting at 0f.
    /// </summary>
    public float Buff_A_HPmax = 0;
    public float Buff_B_HPmax = 0;
    public float Buff_C_HPmax = 0;
    public float Buff_D_HPmax = 0;
    public float Buff_E_HPmax = 0;

    public float Buff_A_MPmax = 0;
    public float Buff_B_MPmax = 0;
    public float Buff_C_MPmax = 0;
    public float Buff_D_MPmax = 0;
    public float Buff_E_MPmax = 0;

    public float Buff_A_HEAL_f = 0;
    public float Buff_B_HEAL_f = 0;
    public float Buff_C_HEAL_f = 0;
    public float Buff_D_HEAL_f = 0;
    public float Buff_E_HEAL_f = 0;

    public float Buff_A_ATK = 0;
    public float Buff_B_ATK = 0;
    public float Buff_C_ATK = 0;
    public float Buff_D_ATK = 0;
    public float Buff_E_ATK = 0;

    public float Buff_A_ATK_Force_f = 0;
    public float Buff_B_ATK_Force_f = 0;
    public float Buff_C_ATK_Force_f = 0;
    public float Buff_D_ATK_Force_f = 0;
    public float Buff_E_ATK_Force_f = 0;

    public float Buff_A_MOVE = 0;
    public float Buff_B_MOVE = 0;
    public float Buff_C_MOVE = 0;
    public float Buff_D_MOVE = 0;
    public float Buff_E_MOVE = 0;

    /// <summary>
    /// An int per lettered slot, in contrast to the float Buff MPmax values.
    /// </summary>
    public int Buff_A_MP = 0;
    public int Buff_B_MP = 0;
    public int Buff_C_MP = 0;
    public int Buff_D_MP = 0;
    public int Buff_E_MP = 0;

    /// <summary>
    /// These Up arrays are also null until they are assigned.
    /// </summary>
    public int[] Buff_A_Up;
    public int[] Buff_B_Up;
    public int[] Buff_C_Up;
    public int[] Buff_D_Up;
    public int[] Buff_E_Up;
}
