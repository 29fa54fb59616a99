/// <summary>
/// 消息的JSON
/// </summary>
public class MessageInfo
{
    /// <summary>
    /// 消息ID
    /// </summary>
    public string _id { get; set; }
    /// <summary>
    /// 接收者ID
    /// </summary>
    public string ReceiverOpenID { get; set; }
    /// <summary>
    /// 消息内容
    /// </summary>
    public string Message { get; set; }
    /// <summary>
    /// 消息日期
    /// </summary>
    public string Date { get; set; }
}
