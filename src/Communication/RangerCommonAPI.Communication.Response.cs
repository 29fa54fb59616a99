/*
 * Reply classes for notices, promotion-code generation and player-built mazes, read by property
 * name from the server's JSON. Only some derive from ResponseBase: the notice list and the
 * uploaded and downloaded maze lists have no Result or ErrorMsg, while the paged network list, the
 * code reply and the map detail do. All three maze lists share CustomMapModel, so it holds the
 * fields of every list.
 */
using System.Collections.Generic;

// 服务器返回的数据（LitJson 按属性名读入）：公告、生成兑换码、自建迷宫
namespace RangerCommonAPI.Communication.Response
{
    /// <summary>
    /// 公告列表，按 Id 从小到大
    /// </summary>
    public class NoticeListResponse
    {
        public List<NoticeModel> List { get; set; }
    }

    public class NoticeModel
    {
        public int Id { get; set; }
        public string NoticeTitle { get; set; }
        public string NoticeContent { get; set; }
    }

    /// <summary>
    /// 生成兑换码，PromotionCode 是加密后的兑换码
    /// </summary>
    public class GeneratePromotionAward : global::Communication.ResponseBase
    {
        public string PromotionCode { get; set; }
    }

    /// <summary>
    /// 网络迷宫列表（分页）
    /// </summary>
    public class GetNetworkMapData : global::Communication.ResponseBase
    {
        public List<CustomMapModel> List { get; set; }
        public bool IsHaveNextPage { get; set; }
    }

    /// <summary>
    /// 我上传的迷宫列表
    /// </summary>
    public class GetUploadMapData
    {
        public List<CustomMapModel> List { get; set; }
    }

    /// <summary>
    /// 我下载的迷宫列表
    /// </summary>
    public class GetDownloadNetworkMapData
    {
        public List<CustomMapModel> List { get; set; }
    }

    /// <summary>
    /// 一个迷宫，Status 见 DataNode.LabyrinthForSale，MapId 只在下载列表里有
    /// </summary>
    public class CustomMapModel
    {
        public int Id { get; set; }
        /// <summary>
        /// WebMapPreset.UseMap sends MapId, not Id, to fetch the map data, which is why MapId
        /// matters only on download-list rows.
        /// </summary>
        public int MapId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Length { get; set; }
        public int Status { get; set; }
        public int DownCount { get; set; }
        public string Author { get; set; }
        public string CreateTime { get; set; }
    }

    /// <summary>
    /// 迷宫详情，MapData 是上传时的石头地板 ID（List&lt;int&gt; 的 JSON）
    /// </summary>
    public class ApplicationDownloadMapData : global::Communication.ResponseBase
    {
        /// <summary>
        /// WebMapPreset.UseMap parses this string with LitJson into a List&lt;int&gt; and stores it
        /// in UserData.NetworkMap.
        /// </summary>
        public string MapData { get; set; }
    }
}
