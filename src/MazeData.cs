/// <summary>
/// Holds a maze entry's id, name, resource address, introduction and price.
/// </summary>
public class MazeData
{
    public int ID { get; set; }

    public string Name { get; set; }

    public string ComAddress { get; set; }

    public string Introduce { get; set; }

    public int Price { get; set; }
}
