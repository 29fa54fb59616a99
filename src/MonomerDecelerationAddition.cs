/// <summary>
/// 单体减速提升
/// </summary>
public class MonomerDecelerationAddition : MonomerDeceleration
{
}
