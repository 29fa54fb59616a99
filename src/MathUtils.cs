/// <summary>
/// 数学工具
/// </summary>
public static class MathUtils
{
    /// <summary>
    /// 取 min 到 max 之间的随机整数（含 max）
    /// </summary>
    public static int GetRandomNumber(int min, int max)
    {
        return UnityEngine.Random.Range(min, max + 1);
    }
}
