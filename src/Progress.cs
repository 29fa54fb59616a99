using System.Collections.Generic;

/// <summary>
/// 进度
/// </summary>
public class Progress
{
    /// <summary>
    /// 当前波次
    /// </summary>
    public int wave;

    public int castleHp;

    public int goldNumber;

    public int gemQuality;

    public int bloodNumber;
    /// <summary>
    /// 城堡剩余
    /// </summary>
    public int leng;
    /// <summary>
    /// 基础魔石
    /// </summary>
    public int ston;
    /// <summary>
    /// 基础魔石
    /// </summary>
    public int basic;
    /// <summary>
    /// 合成魔石
    /// </summary>
    public int synth;
    /// <summary>
    /// 是否迷宫
    /// </summary>
    public int maze;

    /// <summary>
    /// Both lists start empty rather than null.
    /// </summary>
    public List<GemLocation> gemLocations = new List<GemLocation>();

    public List<FloorLocation> floors = new List<FloorLocation>();
    /// <summary>
    /// 钻石消耗
    /// </summary>
    public void GoldConsumption()
    {
        // Copies the coin count at call time, so later changes are not reflected here.
        goldNumber = GemstoneController.gc.goldCoin;
    }
}

public class FloorLocation
{
    public int f;
    public int s;
}
public class GemLocation
{
    public int f;
    public int g;
    public int k;
    public int a;
    public int m;
}
