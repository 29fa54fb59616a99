using System;
using System.Collections.Generic;

/// <summary>
/// 道具数据库
/// </summary>
public class PropData
{
    /// <summary>
    /// id
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; set; }

    /// <summary>
    /// 展示内容
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// 价格
    /// </summary>
    public PropPrice Price { get; set; }

    /// <summary>
    /// 是否使用
    /// </summary>
    public bool IsUse { get; set; }

    //----------使用时触发的-------------------//

    /// <summary>
    /// 库
    /// </summary>
    public string Library { get; set; }

    /// <summary>
    /// 参数
    /// </summary>
    public Object[] Params { get; set; }

    /// <summary>
    /// 道具类型  0.爆炸  1.打击
    /// </summary>
    public int PropCategory { get; set; }

    /// <summary>
    /// 冷却间隔（道具间隔但是没有表现上的冷却）
    /// </summary>
    public double CoolingTime { get; set; }

    /// <summary>
    /// 可参与合成的道具材料ID
    /// </summary>
    public List<int> Combines { get; set; }
}

/// <summary>
/// 道具今日购买价格
/// </summary>
public class PropPrice
{
    /// <summary>
    /// Today's price in coin and wood.
    /// </summary>
    public int Coin { get; set; }

    public int Wood { get; set; }

}
