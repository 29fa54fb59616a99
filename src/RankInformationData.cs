/*
 * Holds a rank's id, numeric range, title and evaluation text.
 */
using System;
/// <summary>
/// 段位
/// </summary>
public class RankInformationData
{
    public int ID { get; set; }

    public int Range { get; set; }

    public string Appellation { get; set; }

    public string Evaluate { get; set; }
}
