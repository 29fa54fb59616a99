/// <summary>
/// 宝石分类
/// </summary>
public class GemCategoryData
{

    /// <summary>
    /// These are auto-properties only, with no validation or defaults, so strings and arrays stay
    /// null until assigned.
    /// </summary>
    public int ID { get; set; }

    public string Title { get; set; }

    public string Code { get; set; }

    public string Description { get; set; }
}
/// <summary>
/// 宝石数据
/// </summary>
public class GemData
{

    public int ID { get; set; }

    public string Title { get; set; }

    public string Code { get; set; }

    public string Address { get; set; }

    public int GemCategoryDataID { get; set; }

    public int GemSeriesID { get; set; }

    public int level { get; set; }

    public int levelUp { get; set; }

    public int levelGold { get; set; }

    public string desc { get; set; }

    public int AttackForce { get; set; }

    public float AttackSpeed { get; set; }

    public int AttackRange { get; set; }

    public int AttackCategory { get; set; }

    /// <summary>
    /// Abilitys starts as null, so readers must allow for a missing array.
    /// </summary>
    public int[] Abilitys { get; set; }

    public string BulletColour { get; set; }

    public string NameAbbreviation { get; set; }
}

/// <summary>
/// 宝石概率模型
/// </summary>
public class GemProbabilityModelData
{
    public int ID { get; set; }

    public int leve { get; set; }

    /// <summary>
    /// Probability and TotalProbability are separate floats; nothing here ties the total to the
    /// individual values.
    /// </summary>
    public float Probability { get; set; }

    public int Cost { get; set; }

    public float TotalProbability { get; set; }

    public int Gems { get; set; }
}
public class GemSeriesData
{
    public int ID { get; set; }

    public string GemSeriesCode { get; set; }

    public string GemSeriesName { get; set; }

    /// <summary>
    /// The series arrays are independent properties, and nothing here keeps their lengths in step.
    /// </summary>
    public int[] SeriesGemIDs { get; set; }

    public string[] SeriesGemCodes { get; set; }

    public int[] SeriesNumber { get; set; }//系数

    public float[] SeriesHurt { get; set; }//当前伤害

    public float[] ALLHurt { get; set; }//总伤害
}
