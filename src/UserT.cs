using UnityEngine;

/// <summary>
/// Player profile that holds both a device identifier and social-login fields, with IsGuest set
/// beside them. Score, Gold, Rank and the other int fields default to zero when absent, as the
/// language requires.
/// </summary>
public class UserT
{
    #region 基本信息
    /// <summary>
    /// 设备ID
    /// </summary>
    public string DeviceID { get; set; }
    /// <summary>
    /// 自定义的名字
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 头像图片名字
    /// </summary>
    public string ImageName { get; set; }
    /// <summary>
    /// 等级
    /// </summary>
    public int Level { get; set; }
    /// <summary>
    /// 分数
    /// </summary>
    public int Score { get; set; }
    /// <summary>
    /// 金币数量
    /// </summary>
    public int Gold { get; set; }
    /// <summary>
    /// 排名
    /// </summary>
    public int Rank { get; set; }
    /// <summary>
    /// 伤害
    /// </summary>
    public int Damage { get; set; }

    /// <summary>
    /// 小鸡数量
    /// </summary>
    public int ChickenCount { get; set; }
    #endregion

    #region 微信相关

    /// <summary>
    /// 游客
    /// </summary>
    public bool IsGuest { get; set; }

    /// <summary>
    /// 微信的ID
    /// </summary>
    public string OpenId { get; set; }
    /// <summary>
    /// 头像url
    /// </summary>
    public string HeadImgUrl { get; set; }
    /// <summary>
    /// 昵称
    /// </summary>
    public string WxNickName { get; set; }
    #endregion

    #region 其他
    /// <summary>
    /// 密钥
    /// </summary>
    public string Token { get; set; }
    #endregion

    #region ID
    /// <summary>
    /// This numeric ID is an int, unlike the string DeviceID, OpenId and the message ID fields, so
    /// it cannot be used interchangeably with them.
    /// </summary>
    public int ID { get; set; }
    #endregion
}
