/// <summary>
/// Chance weights per level for a given quality.
/// </summary>
public class QualityData
{
    public int ID { get; set; }

    /// <summary>
    /// 等级
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// 金币
    /// </summary>
    public int Gold { get; set; }

    /// <summary>
    /// 概率
    /// </summary>
    public int[] Probability { get; set; }
}
