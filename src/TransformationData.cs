/// <summary>
/// Pairs an id and title with an integer array that is null until assigned.
/// </summary>
public class TransformationData
{
    public int ID { get; set; }

    public string Title { get; set; }

    public int[] DataInformation { get; set; }
}
