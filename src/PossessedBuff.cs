/*
 * Lowers magic resistance and its addition tally by the truncated value, restoring both on
 * removal; value 5.9 counts as 5.
 */
using UnityEngine;

public class PossessedBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.MagicResistanceAddition -= (int)value;
        unit.MagicResistance -= (int)value;
    }

    public override void removeFrom(Unit unit)
    {
        unit.MagicResistanceAddition += (int)value;
        unit.MagicResistance += (int)value;
    }
}
