/*
 * Plain data classes that LitJson fills from the server's challenge replies, matching JSON fields
 * to properties by name, so renaming a property breaks reading that field. Every *Response class
 * derives from ResponseBase, which reports success in Result and the server's reason in ErrorMsg.
 * The list replies hold row classes, one per entry. The challenge list is the only paged one here,
 * and it adds IsHaveNextPage so the caller knows whether another page exists.
 */
using System.Collections.Generic;

// 服务器返回的数据（LitJson 按属性名读入）：挑战赛相关
namespace Communication
{
    /// <summary>
    /// 返回结果
    /// </summary>
    public class ResponseBase
    {
        /// <summary>
        /// When Result is false, ErrorMsg holds text meant for the player; WebMapPreset.DownloadMap
        /// shows it in a tip.
        /// </summary>
        public bool Result { get; set; }
        public string ErrorMsg { get; set; }
    }

    /// <summary>
    /// 创建挑战
    /// </summary>
    public class ChallengeResponse : ResponseBase
    {
        public int Id { get; set; }
    }

    /// <summary>
    /// 可参加的挑战列表
    /// </summary>
    public class ChallengeListResponse : ResponseBase
    {
        /// <summary>
        /// If the JSON has no List field, LitJson leaves this property null, so code that walks it
        /// must allow for null.
        /// </summary>
        public List<ChallengeListMode> List { get; set; }
        public bool IsHaveNextPage { get; set; }
    }

    public class ChallengeListMode
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int BestScore { get; set; }
        public int SingleStake { get; set; }
        public string Password { get; set; }
    }

    /// <summary>
    /// 我参加的挑战列表
    /// </summary>
    public class MyJoinListResponse : ResponseBase
    {
        public List<MyJoinListMode> List { get; set; }
        public int TotalJoinCount { get; set; }
        /// <summary>
        /// VictoryRate is a string rather than a number, so any formatting of the rate comes from
        /// the server.
        /// </summary>
        public string VictoryRate { get; set; }
    }

    public class MyJoinListMode
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int Score { get; set; }
        public int SingleStake { get; set; }
    }

    /// <summary>
    /// 我参加的一场挑战的结果，BattleResult 1 为胜
    /// </summary>
    public class MyJoinDataResponse : ResponseBase
    {
        public int Id { get; set; }
        /// <summary>
        /// BattleResult is an int, not a bool, and only 1 is documented as a win, so tests should
        /// compare with 1 rather than treat any non-zero value as a win.
        /// </summary>
        public int BattleResult { get; set; }
        public int SettleCount { get; set; }
        public int CreaterScore { get; set; }
        public int ChallengerScore { get; set; }
    }

    /// <summary>
    /// 我创建的挑战列表
    /// </summary>
    public class MyCreateListResponse : ResponseBase
    {
        public List<MyCreateListMode> List { get; set; }
        public int TotalJoinCount { get; set; }
        public string VictoryRate { get; set; }
    }

    /// <summary>
    /// Opponent 0 为任何人；Status 0 为进行中
    /// </summary>
    public class MyCreateListMode
    {
        public int Id { get; set; }
        public int Score { get; set; }
        public string Password { get; set; }
        public int Opponent { get; set; }
        public int Status { get; set; }
        public int SingleStake { get; set; }
        public int ChallengeCount { get; set; }
        public int VictoryCount { get; set; }
        public int FailCount { get; set; }
        public int RemainCount { get; set; }
        public string OverTime { get; set; }
    }

    /// <summary>
    /// 我创建的一场挑战的结果
    /// </summary>
    public class MyCreateDataResponse : ResponseBase
    {
        public int Id { get; set; }
        public int CreaterScore { get; set; }
        public int SettleCount { get; set; }
        public List<MyCreateDataModel> List { get; set; }
    }

    public class MyCreateDataModel
    {
        public string Name { get; set; }
        public int Score { get; set; }
    }

    /// <summary>
    /// 结算
    /// </summary>
    public class SettleResponse : ResponseBase
    {
        public int SingleStake { get; set; }
        public int SettleCount { get; set; }
        public int ChallengeCount { get; set; }
    }
}
