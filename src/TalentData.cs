/// <summary>
/// Talent definition; the per-level arrays are expected to have LevelCount entries.
/// </summary>
public class TalentData
{
    #region 天赋属性
    public int ID { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 图标
    /// </summary>
    public string ComAddress { get; set; }

    /// <summary>
    /// 研究单价
    /// </summary>
    public int UnlockPrice { get; set; }

    /// <summary>
    /// 升级价格
    /// </summary>
    public int[] LevelPrice { get; set; }

    /// <summary>
    /// 介绍
    /// </summary>
    public string Introduce { get; set; }

    /// <summary>
    /// 等级对应加成
    /// </summary>
    public float[] GradeAddition { get; set; }

    /// <summary>
    /// 等级对应加成-附带*
    /// </summary>
    public float[] GradeAdditionIncidental { get; set; }

    /// <summary>
    /// 等级个数
    /// </summary>
    public int LevelCount { get; set; }

    /// <summary>
    /// 属性加成类天赋------类目设置
    /// </summary>
    public GeniusCategory geniusCategory { get; set; }
    #endregion

    #region 技能
    /// <summary>
    /// 能力库ID
    /// </summary>
    public int AbilityCategoryID { get; set; }

    /// <summary>
    /// 天赋精灵ID
    /// </summary>
    public int TalentGemID { get; set; }

    /// <summary>
    /// 技能加成
    /// </summary>
    public float[] AbilityAdd { get; set; }
    /// <summary>
    /// 描述
    /// </summary>
    public string Description { get; set; }

    #endregion
    /// <summary>
    /// Attribute categories this talent affects.
    /// </summary>
    public TalentAttributeCategory[] attributeCategory { get; set; }
}
