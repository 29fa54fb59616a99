/// <summary>
/// Holds the same item fields as ShopData except the one-time flag: type, name, address, quantity,
/// introduction, price, product id and currency type.
/// </summary>
public class StoneData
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
}
