// 发给服务器的数据（LitJson 按属性名写出）
namespace WelleVik.Communication.Request
{
    /// <summary>
    /// 创建排行榜帐户
    /// </summary>
    public class RankCreateRequest
    {
        public string GameId { get; set; }
        public string UserName { get; set; }
    }
}
