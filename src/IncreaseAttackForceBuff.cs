/*
 * Adds a share of base attack to current attack and to its addition tally, and subtracts the same
 * amount on removal.
 */
using UnityEngine;

public class IncreaseAttackForceBuff : Buff
{

    public override void execute(Unit unit)
    {
        unit.AttackForce += (int)(unit.AttackForceBase * value);
        unit.AttackForeAddition += (int)(unit.AttackForceBase * value);
    }

    public override void removeFrom(Unit unit)
    {
        unit.AttackForce -= (int)(unit.AttackForceBase * value);
        unit.AttackForeAddition -= (int)(unit.AttackForceBase * value);
    }
}
