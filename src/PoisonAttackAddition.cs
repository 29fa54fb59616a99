/// <summary>
/// 剧毒攻击提升
/// </summary>
public class PoisonAttackAddition : PoisonAttack
{
}
