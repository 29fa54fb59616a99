/// <summary>
/// Recipe that produces GemDataID from the main parts, plus auxiliary parts only when
/// assistedSynthesis is 1.
/// </summary>
public class TowerRecipeData
{
    public int ID { get; set; }

    /// <summary>
    /// 配方名
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 宝石ID
    /// </summary>
    public int GemDataID { get; set; }

    /// <summary>
    /// 合成条件
    /// </summary>
    public int syntheticConditions { get; set; }

    /// <summary>
    /// 主要名
    /// </summary>
    public string[] partMain { get; set; }

    /// <summary>
    /// 主要配件ID
    /// </summary>
    public int[] partsMainID { get; set; }

    /// <summary>
    /// 辅助合成（0否，1是）
    /// </summary>
    public int assistedSynthesis { get; set; }

    /// <summary>
    /// 辅助配件ID
    /// </summary>
    public int[] partsAuxiliaryID { get; set; }

    /// <summary>
    /// 辅助配件名
    /// </summary>
    public string[] partsAuxiliary { get; set; }

    /// <summary>
    /// 进化ID
    /// </summary>
    public int[] evolutionIDS { get; set; }

    /// <summary>
    /// 合成类型
    /// </summary>
    public int syntheticType { get; set; }
}
