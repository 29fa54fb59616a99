/*
 * Lowers defense by the truncated value and adds the same back on removal.
 */
using UnityEngine;

public class ReduceDefenseBuff : Buff
{
    public override void execute(Unit unit)
    {
        unit.Defense -= (int)value;
    }

    public override void removeFrom(Unit unit)
    {
        unit.Defense += (int)value;
    }
}
