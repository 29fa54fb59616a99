/*
 * Reply classes for leaderboard accounts and ranks, redeeming promotion codes, and mail. Account
 * creation and code redemption derive from ResponseBase and carry Result and ErrorMsg; the rank,
 * mail and cloud-save replies do not. The two cloud-save reply classes declare no properties at
 * all.
 */
using System.Collections.Generic;

// 服务器返回的数据（LitJson 按属性名读入）：帐户、排行榜、兑换码、邮件
namespace WelleVik.Communication.Response
{
    /// <summary>
    /// 创建排行榜帐户
    /// </summary>
    public class RankCreateResponse : global::Communication.ResponseBase
    {
        public int UserId { get; set; }
    }

    /// <summary>
    /// 排行榜，CurrentRank 0 为未上榜
    /// </summary>
    public class RankListResponse
    {
        public List<RankListModel> List { get; set; }
        public int CurrentRank { get; set; }
        public string RankRate { get; set; }
    }

    public class RankListModel
    {
        public string UserName { get; set; }
        public int RankValue { get; set; }
    }

    /// <summary>
    /// 领取兑换码，AwardCategory 见枚举 AwardCategory
    /// </summary>
    public class GetPromotionAwardResponse : global::Communication.ResponseBase
    {
        /// <summary>
        /// Sent as an int and cast to AwardCategory, where 0 is 钻石 and 1 is 绿叶; any other value has
        /// no enum member.
        /// </summary>
        public int AwardCategory { get; set; }
        public int AwardCount { get; set; }
    }

    /// <summary>
    /// 邮件列表
    /// </summary>
    public class MailListResponse
    {
        public List<MailModel> List { get; set; }
    }

    public class MailModel
    {
        public string MailTitle { get; set; }
        public string MailContent { get; set; }
    }

    /// <summary>
    /// 取云存档
    /// </summary>
    public class GetUserDataResponse
    {
    }

    /// <summary>
    /// 上传云存档
    /// </summary>
    public class UploadUserDataResponse
    {
    }
}
