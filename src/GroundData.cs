/// <summary>
/// Holds a ground entry's id, name, price, unlock-condition flag, resource address and introduction
/// text.
/// </summary>
public class GroundData
{
    public int ID { get; set; }

    public string Name { get; set; }

    public int Price { get; set; }

    /// <summary>
    /// 是否有条件解锁
    /// </summary>
    public int Condition { get; set; }

    public string ComAddress { get; set; }

    public string Introduce { get; set; }
}
