/// <summary>
/// 数据节点：放各处共用的小类型
/// </summary>
public static class DataNode
{
    /// <summary>
    /// 上传迷宫的上架状态（服务器 CustomMap 的 Status）
    /// </summary>
    public enum LabyrinthForSale
    {
        private_use = 0,
        public1 = 1
    }
}
