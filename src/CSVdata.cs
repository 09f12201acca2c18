/// <summary>
/// One text row: an ID, a TYPE, and the same entry in TW, US and JP.
/// </summary>
public class CSVdata
{
    /// <summary>
    /// 編號
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 世界觀
    /// </summary>
    public string TYPE { get; set; }
    /// <summary> 中文
    /// TW
    /// </summary>
    public string TW { get; set; }
    /// <summary> 英文
    /// US
    /// </summary>
    public string US { get; set; }
    /// <summary> 日文
    /// JP
    /// </summary>
    public string JP { get; set; }
}
