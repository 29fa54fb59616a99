/*
 * Stops the unit walking and marks it isFree while held, which Spatter's range check uses to
 * ignore it; removal reverses all three steps.
 */
using UnityEngine;

public class ImprisonmentBuff : Buff {

    public override void execute(Unit unit)
    {
        unit.IsWalk = false;
        unit.isFree = true;
        unit.GetComponent<Enemy>().FreeEnemy(true);
    }

    public override void removeFrom(Unit unit)
    {
        unit.IsWalk = true;
        unit.isFree = false;
        unit.GetComponent<Enemy>().FreeEnemy(false);
    }
}
