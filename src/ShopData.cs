/// <summary>
/// Describes one shop item: its type, name, resource address, quantity, introduction, price,
/// product id, currency type, and a one-time flag where 0 means one-time.
/// </summary>
public class ShopData
{

    public int ID { get; set; }

    public int ShopType { get; set; }

    public string ShopName { get; set; }

    public string ComAddress { get; set; }

    public int ShopNumber { get; set; }

    public string Introduce { get; set; }

    public int Price { get; set; }

    public string ProductID { get; set; }

    public int CurrencyType { get; set; }

    public int Disposable { get; set; }//是否一次性 0是 1否
}
