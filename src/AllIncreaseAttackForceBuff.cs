using UnityEngine;

public class AllIncreaseAttackForceBuff : Buff
{
    public override void execute(Unit unit)
    {
        // Adds to every gemstone listed at apply time. removeFrom takes back from those listed at
        // removal time what each one recorded in AllAttackForeAddition.
        foreach(Gemstone gemModel in GemstoneController.gc.totalSumgemstone)
        {
            gemModel.AttackForce += (int)(gemModel.AttackForceBase * value);
            // Assigned, not accumulated, so it holds only the latest bonus. For example base 40
            // and value 0.25 give 10.
            gemModel.AllAttackForeAddition = (int)(gemModel.AttackForceBase * value);
        }
    }

    public override void removeFrom(Unit unit)
    {
        foreach (Gemstone gemModel in GemstoneController.gc.totalSumgemstone)
        {
            gemModel.AttackForce -= gemModel.AllAttackForeAddition;
            gemModel.AllAttackForeAddition = 0;
        }
    }
}
