/// <summary>
/// Maps an integer id to an enemy name string.
/// </summary>
public class EnemyNameData
{
    public int ID { get; set; }

    public string EnemyName { get; set; }
}
