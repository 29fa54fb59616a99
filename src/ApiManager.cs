/*
 * Wraps a remote game service's HTTP endpoints as static calls for rankings, promotion codes,
 * notices, server time, user accounts, custom maps and player challenges. Most methods follow one
 * shape. Each appends a fixed path to HOST and builds a key=value parameter string. It sends that
 * through HttpUtils with an empty third argument and maps the reply text into a response type with
 * LitJson. No state is shared beyond HOST, and no method needs another to have run first. Any
 * exception inside a call is caught and becomes a default result: null for object results, false
 * or 0 otherwise.
 */
using Communication;
using LitJson;
using WelleVik.Communication.Request;
using WelleVik.Communication.Response;
using RangerCommonAPI.Communication.Response;
using System;
using System.Collections.Generic;
using System.Net;

/// <summary>
/// Holds only static members, so callers use it without an instance, and each call returns only
/// after its HttpUtils call has returned a string.
/// </summary>
public class ApiManager
{
    /// <summary>
    /// Set during type initialization, with a built-in default when GAME_API_HOST is unset. The
    /// value must end with a slash, because paths such as "Rank/List" are appended directly; a host
    /// ending in "/api" would give "/apiRank/List".
    /// </summary>
    private static string HOST = Environment.GetEnvironmentVariable("GAME_API_HOST") ?? "https://service.example/gateway/api/";

    /// <summary>
    /// 創建新帳戶
    /// </summary>
    public static Boolean Create(RankCreateRequest request, out int userId)
    {
        try
        {
            string url = HOST + "Rank/Create2";

            // The whole request object is serialized, so its public members become the JSON fields
            // sent to Rank/Create2.
            string json = LitJson.JsonMapper.ToJson(request);

            // Unlike every other call here, this one sends a JSON body through HttpPostByJosn
            // instead of a key=value string.
            string str = HttpUtils.HttpPostByJosn(url, json, ""); // no token
            RankCreateResponse rankResponse = LitJson.JsonMapper.ToObject<RankCreateResponse>(str);

            // The out parameter must be assigned on every path; on success it takes the server's
            // UserId before Result is returned.
            userId = rankResponse.UserId;
            return rankResponse.Result;
        }
        catch (Exception ex)
        {
        }
        // Reached only after something in the try block threw, such as a failed request or a reply
        // LitJson cannot map. userId is then 0 and the result false.
        userId = 0;
        return false;
    }

    /// <summary>
    /// 更新排行資料
    /// </summary>
    public static Boolean Update(int UserId, string RankColumn, int RankValue, int Version)
    {
        try
        {
            string url = HOST + "Rank/Update2";
            // Each value is concatenated as given. For example, UserId 7, RankColumn "Score",
            // RankValue 120 and Version 2 give
            // "UserId=7&RankColumn=Score&RankValue=120&Version=2".
            string param = "UserId=" + UserId + "&RankColumn=" + RankColumn + "&RankValue=" + RankValue + "&Version=" + Version;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            // Only the base response is mapped, so just its Result flag reaches the caller.
            ResponseBase response = LitJson.JsonMapper.ToObject<ResponseBase>(str);

            return response.Result;
        }
        catch (Exception ex)
        {
        }
        // false covers both a server reply whose Result is false and any thrown exception, so
        // callers cannot tell the two apart.
        return false;
    }

    /// <summary>
    /// 查詢排行榜
    /// </summary>
    public static RankListResponse List(int UserId, string GameId, string RankColumn, int RankCycle, int Version, int RankSize = 100)
    {
        try
        {
            string url = HOST + "Rank/List";
            // RankSize is 100 unless given. The keys are named, so their order differs from the
            // parameters without effect; for example
            // "GameId=g&RankColumn=c&RankSize=100&UserId=5&RankCycle=1&Version=2".
            string param = "GameId=" + GameId + "&RankColumn=" + RankColumn + "&RankSize=" + RankSize + "&UserId=" + UserId + "&RankCycle=" + RankCycle + "&Version=" + Version;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            // The mapped reply is returned as is; callers must still check for null, which they
            // get whenever the call throws.
            return LitJson.JsonMapper.ToObject<RankListResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static GetPromotionAwardResponse GetPromotionAward(string PromotionCode)
    {
        try
        {
            string url = HOST + "Promotion/GetPromotionAward";
            // The code is URL-encoded so characters such as & or = inside it cannot split the
            // query into extra keys.
            string param = "PromotionCode=" + WebUtility.UrlEncode(PromotionCode);
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<GetPromotionAwardResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    /// <summary>
    /// 取得當前時間
    /// </summary>
    public static int AcquisitionTime()
    {
        try
        {
            string url = HOST + "Time/GetServiceTime";
            // The endpoint takes no arguments, so an empty parameter string is passed.
            string param = "";
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            // The reply body is read as a bare integer, not JSON. Text like "abc", or a number
            // beyond the Int32 range, makes Convert.ToInt32 throw, and the method then returns 0.
            return Convert.ToInt32(str);
        }
        catch (Exception ex)
        {
        }
        return 0;
    }

    /// <summary>
    /// 查詢公告
    /// </summary>
    public static NoticeListResponse BulletinBoard(string GameId)
    {
        try
        {
            string url = HOST + "Notice/List";
            // GameId is passed through unencoded and chooses which game's notices are listed.
            string param = "GameId=" + GameId;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<NoticeListResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static GetUserDataResponse GetUserData(string Password)
    {
        try
        {
            string url = HOST + "User/GetUserData";
            // Password is the only value sent, URL-encoded into the query of a GET request.
            string param = "Password=" + WebUtility.UrlEncode(Password);
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<GetUserDataResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static UploadUserDataResponse UploadUserData(int UserId, string UserData)
    {
        try
        {
            string url = HOST + "User/UploadUserData";
            // UserData is free text, so it is encoded to keep any & or = inside it from breaking
            // the parameter string.
            string param = "UserId=" + UserId + "&UserData=" + WebUtility.UrlEncode(UserData);
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<UploadUserDataResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static ResponseBase ChangeUserName(string GameId, int UserId, string UserName)
    {
        try
        {
            string url = HOST + "User/ChangeUserName";
            // Only UserName is encoded; GameId and UserId are concatenated as they are.
            string param = "GameId=" + GameId + "&UserId=" + UserId + "&UserName=" + WebUtility.UrlEncode(UserName);
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase UploadMapData(int UserId, string Title, string Description,string Length, string MapData)
    {
        try
        {
            string url = HOST + "CustomMap/Upload";
            // Length is a string here and is encoded like the other text fields. MapData, the
            // longest value, goes last in the parameter string.
            string param = "UserId=" + UserId + "&Title=" + WebUtility.UrlEncode(Title) + "&Description=" + WebUtility.UrlEncode(Description) + "&Length=" + WebUtility.UrlEncode(Length)+ "&MapData=" + WebUtility.UrlEncode(MapData);
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static GetUploadMapData GetUploadMapData(int UserId)
    {
        try
        {
            string url = HOST + "CustomMap/List";
            // Lists the maps stored under this UserId; the reply maps into GetUploadMapData.
            string param = "UserId=" + UserId;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<GetUploadMapData>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static ResponseBase ModifyUploadMapData(int Id, string Title, string Description, int Status)
    {
        try
        {
            string url = HOST + "CustomMap/Update";
            // Id names a map record rather than a user. Title and Description are encoded, and
            // Status is sent as a plain integer.
            string param = "Id=" + Id + "&Title=" + WebUtility.UrlEncode(Title) + "&Description=" + WebUtility.UrlEncode(Description) + "&Status=" + Status;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase CloseUploadMapData(int Id)
    {
        try
        {
            string url = HOST + "CustomMap/Delete";
            // Sends only the map Id to CustomMap/Delete and returns the base response.
            string param = "Id=" + Id;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static ApplicationDownloadMapData ApplicationDownloadMapData(int Id)
    {
        try
        {
            string url = HOST + "CustomMap/Info";
            // Fetches one map's details by Id from CustomMap/Info.
            string param = "Id=" + Id;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ApplicationDownloadMapData>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static GetNetworkMapData GetNetworkMapData(string GameId,int PageSize,int PageNumber, string Title)
    {
        try
        {
            string url = HOST + "CustomMap/ShopList";
            // A paged query whose Title is encoded, with spaces becoming "+". For example, GameId
            // g, PageSize 20, PageNumber 1 and Title "a b" give
            // "GameId=g&PageSize=20&PageNumber=1&Title=a+b".
            string param = "GameId="+ GameId + "&PageSize=" + PageSize+ "&PageNumber=" + PageNumber + "&Title=" + WebUtility.UrlEncode(Title);
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<GetNetworkMapData>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase DownloadNetworkMapData(int Id, int UserId)
    {
        try
        {
            string url = HOST + "CustomMap/DownloadMap";
            // The "&" is a separate literal, but the result has the same form as elsewhere, e.g.
            // "Id=3&UserId=9".
            string param = "Id=" + Id + "&" + "UserId=" + UserId;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase CloseDownloadNetworkMapData(int Id)
    {
        try
        {
            string url = HOST + "CustomMap/DownloadDelete";
            // Same shape as CloseUploadMapData, but it posts the Id to CustomMap/DownloadDelete.
            string param = "Id=" + Id;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static GetDownloadNetworkMapData GetDownloadNetworkMapData(int UserId)
    {
        try
        {
            string url = HOST + "CustomMap/DownloadList";
            // Lists the download records kept for this UserId, mapped into
            // GetDownloadNetworkMapData.
            string param = "UserId=" + UserId;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<GetDownloadNetworkMapData>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase ResetPassword(string Phone, string AccountPassword, string VerificationCode)
    {
        try
        {
            string url = HOST + "User/ResetPassword";
            // GameId is not a parameter here; a fixed GameId value is appended to every request.
            // PhoneBind, AccountBind, SubmitApply and GeneratePromotionAward do the same.
            string param = "Phone=" + WebUtility.UrlEncode(Phone) + "&AccountPassword=" + WebUtility.UrlEncode(AccountPassword) + "&VerificationCode=" + WebUtility.UrlEncode(VerificationCode)+ "&GameId=gemtowerdefense3d";
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase AccountChangePassword(string OriginalPassword, string NewPassword, int UserId)
    {
        try
        {
            string url = HOST + "User/AccountChangePassword";
            // Both passwords are encoded, so symbols such as +, & or = reach the server as part of
            // the values.
            string param = "OriginalPassword=" + WebUtility.UrlEncode(OriginalPassword) + "&NewPassword=" + WebUtility.UrlEncode(NewPassword) + "&UserId=" + UserId;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase AccountUploadUserData(int UserId, string UserData)
    {
        try
        {
            string url = HOST + "User/AccountUploadUserData";
            // Same parameters as UploadUserData, but it posts to User/AccountUploadUserData and
            // maps only the base response.
            string param = "UserId=" + UserId + "&UserData=" + WebUtility.UrlEncode(UserData);
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase RealNameAuth(int UserId, string IdentityCard, string RealName)
    {
        try
        {
            string url = HOST + "User/RealNameAuth";
            // IdentityCard and RealName are encoded, while UserId is sent as a plain number.
            string param = "UserId=" + UserId + "&IdentityCard=" + WebUtility.UrlEncode(IdentityCard) + "&RealName=" + WebUtility.UrlEncode(RealName);
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase PhoneBind(string Phone, string VerificationCode, int UserId)
    {
        try
        {
            string url = HOST + "User/PhoneBind";
            // Phone and VerificationCode are encoded, and the fixed GameId value goes at the end
            // after UserId.
            string param = "Phone=" + WebUtility.UrlEncode(Phone) + "&VerificationCode=" + WebUtility.UrlEncode(VerificationCode) + "&UserId=" + UserId+ "&GameId=gemtowerdefense3d";
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static ResponseBase AccountBind(string Account, int UserId)
    {
        try
        {
            string url = HOST + "User/AccountBind";
            // Only Account is encoded; UserId and the fixed GameId value follow it.
            string param = "Account=" + WebUtility.UrlEncode(Account) +"&UserId=" + UserId + "&GameId=gemtowerdefense3d";
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase SetUserName(int UserId, string UserName)
    {
        try
        {
            string url = HOST + "User/SetUserName";
            // Posts to User/SetUserName; unlike ChangeUserName it sends no GameId.
            string param = "UserId=" + UserId + "&UserName=" + WebUtility.UrlEncode(UserName);
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase SubmitApply(int UserId, string ApplyContent)
    {
        try
        {
            string url = HOST + "Apply/SubmitApply";
            // ApplyCategoryCode is always "01" from this method; only ApplyContent and UserId vary
            // between calls.
            string param = "ApplyCategoryCode=" + "01" + "&ApplyContent=" + WebUtility.UrlEncode(ApplyContent)+ "&GameId=gemtowerdefense3d" + "&UserId=" + UserId;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static GetPromotionAwardResponse ReceivePromotionAward(string PromotionCode,int UserId)
    {
        try
        {
            string url = HOST + "Promotion/ReceivePromotionAward";
            // Sent as a GET to Promotion/ReceivePromotionAward. It maps into the same type as
            // GetPromotionAward, with UserId added to the query.
            string param = "PromotionCode=" + WebUtility.UrlEncode(PromotionCode) + "&UserId=" + UserId;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<GetPromotionAwardResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    public static GeneratePromotionAward GeneratePromotionAward(int UserId, int AwardCategory, int AwardCount)
    {
        try
        {
            string url = HOST + "Promotion/GeneratePromotionAward";
            // AwardCategory and AwardCount are sent as plain integers beside UserId and the fixed
            // GameId value; the reply maps into GeneratePromotionAward.
            string param = "UserId=" + UserId + "&GameId=gemtowerdefense3d" + "&AwardCategory=" + AwardCategory + "&AwardCount=" + AwardCount;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<GeneratePromotionAward>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    #region 玩家對打

    public static ChallengeResponse CreateChallenge(int UserId, int ChallengeCount, int SingleStake, string Password, int Opponent, int TimeLimit,int BestScore)
    {
        try
        {
            string url = HOST + "Challenge/CreateChallenge";
            // Only Password is encoded. ChallengeCount, SingleStake, Opponent, TimeLimit and
            // BestScore are concatenated as integers, in that order after UserId.
            string param = "UserId=" + UserId + "&ChallengeCount=" + ChallengeCount + "&SingleStake=" + SingleStake + "&Password=" + WebUtility.UrlEncode(Password) + "&Opponent=" + Opponent + "&TimeLimit=" + TimeLimit + "&BestScore=" + BestScore;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ChallengeResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase CreateChallengeBattle(int UserId, int ChallengeId)
    {
        try
        {
            string url = HOST + "Challenge/CreateChallengeBattle";
            // Posts the UserId and ChallengeId pair; only the base Result and fields shared by
            // ResponseBase come back.
            string param = "UserId=" + UserId + "&ChallengeId=" + ChallengeId;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ResponseBase UploadScore(int UserId, int ChallengeId, int Score)
    {
        try
        {
            string url = HOST + "Challenge/UploadScore";
            // Score is sent as given alongside the challenge and user ids.
            string param = "UserId=" + UserId + "&ChallengeId=" + ChallengeId + "&Score=" + Score;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static ChallengeListResponse ChallengeList(int UserId, int Score, int? ChallengeId, int PageSize, int PageNumber)
    {
        try
        {
            string url = HOST + "Challenge/List";
            // ChallengeId is nullable, and string concatenation turns null into an empty string. A
            // null id therefore gives "...&Score=5&ChallengeId=&PageSize=..." rather than the word
            // null.
            string param = "UserId=" + UserId + "&Score=" + Score + "&ChallengeId=" + ChallengeId + "&PageSize=" + PageSize + "&PageNumber=" + PageNumber;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ChallengeListResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static MyJoinListResponse MyJoinList(int UserId,int PageSize, int PageNumber)
    {
        try
        {
            string url = HOST + "Challenge/MyJoinList";
            // A paged listing: PageSize and PageNumber are sent as plain integers after UserId.
            string param = "UserId=" + UserId+ "&PageSize=" +PageSize+ "&PageNumber=" + PageNumber;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<MyJoinListResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static MyJoinDataResponse MyJoinData(int UserId, int ChallengeId)
    {
        try
        {
            string url = HOST + "Challenge/MyJoinData";
            // Fetches one challenge the user joined, keyed by UserId and ChallengeId.
            string param = "UserId=" + UserId+ "&ChallengeId=" +ChallengeId;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<MyJoinDataResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static MyCreateListResponse MyCreateList(int UserId, int PageSize, int PageNumber)
    {
        try
        {
            string url = HOST + "Challenge/MyCreateList";
            // Same paging parameters as MyJoinList, but aimed at the challenges this user created.
            string param = "UserId=" + UserId + "&PageSize=" + PageSize + "&PageNumber=" + PageNumber;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<MyCreateListResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static MyCreateDataResponse MyCreateData(int UserId, int ChallengeId)
    {
        try
        {
            string url = HOST + "Challenge/MyCreateData";
            // Fetches one challenge the user created, keyed like MyJoinData.
            string param = "UserId=" + UserId+ "&ChallengeId=" + ChallengeId;
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<MyCreateDataResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }
    public static SettleResponse Settle(int UserId, int ChallengeId)
    {
        try
        {
            string url = HOST + "Challenge/Settle";
            // A POST keyed by UserId and ChallengeId whose reply maps into SettleResponse.
            string param = "UserId=" + UserId + "&ChallengeId=" + ChallengeId;
            string str = HttpUtils.HttpPost(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<SettleResponse>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    #endregion

    #region --- Test ---

    /// <summary>
    /// Sits under the test region; no method in this class calls it.
    /// </summary>
    public static ResponseBase AddPromotionAward(string PromotionCode, int PromotionType, int AwardCount)
    {
        try
        {
            string url = HOST + "Promotion/AddPromotionAward";
            string param = "PromotionCode=" + WebUtility.UrlEncode(PromotionCode) + "&PromotionType=" + PromotionType + "&AwardCount=" + AwardCount;
            // Sent as a GET. PromotionCode is encoded, while PromotionType and AwardCount are
            // plain integers.
            string str = HttpUtils.HttpGet(url, param, ""); // no token

            return LitJson.JsonMapper.ToObject<ResponseBase>(str);
        }
        catch (Exception ex)
        {
        }
        return null;
    }

    #endregion
}
