public class AbilityCategoryData
{
    /// <summary>
    /// 数据库Id
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// 库
    /// </summary>
    public string Library { get; set; }

    /// <summary>
    /// 触发场景
    /// </summary>
    public int TriggerScene { get; set; }

    /// <summary>
    /// 参数类型
    /// </summary>
    public int[] ParameterType { get; set; }

    /// <summary>
    /// 晋升天赋（天赋生效时被晋升）
    /// </summary>
    public int PromotionTalent { get; set; }

    /// <summary>
    ///  被宝石叠加（宝石叠加后唯一Key值相同的生效）
    /// </summary>
    public int SuperpositionID { get; set; }//宝石叠加时的叠加ID
}
