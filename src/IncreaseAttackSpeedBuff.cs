/*
 * Raises attack speed by value times base speed, kept as a float, and removes that same amount
 * later; for example, base 1.2 and value 0.25 give 0.3.
 */
using UnityEngine;

public class IncreaseAttackSpeedBuff : Buff
{

    public override void execute(Unit unit)
    {
        unit.AttackSpeed += unit.AttackSpeedBase * value;
        unit.AttackSpeedAddition += unit.AttackSpeedBase * value;
    }

    public override void removeFrom(Unit unit)
    {
        unit.AttackSpeed -= unit.AttackSpeedBase * value;
        unit.AttackSpeedAddition -= unit.AttackSpeedBase * value;
    }
}
