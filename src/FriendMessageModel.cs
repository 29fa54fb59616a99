using System;

/// <summary>
/// 用户简略对象
/// </summary>
public class UserBriefInfo
{
    /// <summary>
    /// OpenId, Name, HeadImgUrl and Level match the sender fields of FriendMessageInfo, so keep
    /// their names and types aligned if either class changes.
    /// </summary>
    public string OpenId { get; set; }
    public string Name { get; set; }
    public string HeadImgUrl { get; set; }
    public int Level { get; set; }
    /// <summary>
    /// This record carries a DeviceID alongside OpenId, which FriendMessageInfo does not, and it
    /// has no date, gold or type fields.
    /// </summary>
    public string DeviceID { get; set; }
}

/// <summary>
/// 获取多条消息的JSON
/// </summary>
public class FriendMessageInfo
{
    /// <summary>
    /// 消息ID
    /// </summary>
    public string ID { get; set; }
    /// <summary>
    /// 发送者的微信ID
    /// </summary>
    public string OpenId { get; set; }
    /// <summary>
    /// 发送者的名称
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// 发送者头像
    /// </summary>
    public string HeadImgUrl { get; set; }
    /// <summary>
    /// 发送者等级
    /// </summary>
    public int Level { get; set; }
    /// <summary>
    /// 消息发送日期
    /// </summary>
    public DateTime Date { get; set; }
    /// <summary>
    /// 赠送的金币
    /// </summary>
    public int Gold { get; set; }
    /// <summary>
    /// 消息类型
    /// </summary>
    public int Type { get; set; }
}
