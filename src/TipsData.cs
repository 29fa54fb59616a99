/// <summary>
/// 部落提示
/// </summary>
public class TipsData
{

    public int ID { get; set; }

    /// <summary>
    /// 等级触发的
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// Several lines, one of which is shown.
    /// </summary>
    public string[] Information { get; set; }

}
