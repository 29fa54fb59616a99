/*
 * Sets the controller-wide luck bonus to this buff's value and resets it to 0 on removal.
 */
using UnityEngine;

public class AllLuckBonusBuff : Buff
{ 
    public override void execute(Unit unit)
    {
        GemstoneController.gc.allLuckBonus = value;
    }
    public override void removeFrom(Unit unit)
    {
        GemstoneController.gc.allLuckBonus = 0;
    }
}
