using System;

/// <summary>
/// One level of an ability; AbilityCategoryID links it to its AbilityCategoryData entry.
/// </summary>
public class AbilityData
{
    /// <summary>
    /// 数据库Id
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// 能力库
    /// </summary>
    public int AbilityCategoryID { get; set; }

    /// <summary>
    /// 激活等级
    /// </summary>
    public int Level { get; set; }

    /// <summary>
    /// 间隔时间
    /// </summary>
    public double CoolingTime { get; set; }

    /// <summary>
    /// 参数
    /// </summary>
    public Object[] Params { get; set; }
}
