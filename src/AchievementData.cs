/// <summary>
/// Holds an achievement's id, name, introduction text, achievement value and price.
/// </summary>
public class AchievementData
{
    public int ID { get; set; }

    public string Name { get; set; }

    public string Introduce { get; set; }

    public int Achievement { get; set; }

    public int Price { get; set; }
}
