/// <summary>
/// Adds nothing to UnitData, so monsters use exactly the inherited unit fields.
/// </summary>
public class MonsterData : UnitData
{
}
