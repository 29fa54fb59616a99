using UnityEngine;
/// <summary>
/// 单体减伤提升
/// </summary>
public class MonomerReductionAddition : MonomerReduction
{

}
