using UnityEngine;
/// <summary>
/// 攻击光环提升
/// </summary>
public class AttackAuraAddition : AttackAura
{

}
