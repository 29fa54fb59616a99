/// <summary>
/// Help entry; Animation holds the name of the animation to play.
/// </summary>
public class ExplainData
{
    /// <summary>
    /// ID
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// 动画
    /// </summary>
    public string Animation { get; set; }
}
