/*
 * Pairs a preset id with an integer list that is null until assigned.
 */
using System.Collections.Generic;

public class MazePresetData
{
    public int ID { get; set; }

    public List<int> prwsetData { get; set; }
}
