/*
 * Damage grows with each hit in a row on the same target: an attack of 50 deals 50, then 100, then
 * 150. Switching targets resets the count to 1. The target and the count live in GlobalManager and
 * are shared by every Ghost.
 */
using System;
public class Ghost : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float attack = Convert.ToSingle(Params[0]);

        if (GlobalManager.GhostTarget == null || GlobalManager.GhostTarget != target)
        {
            GlobalManager.GhostTarget = target;
            GlobalManager.GhostTimes = 1;
        }
        if (GlobalManager.GhostTarget == target)
        {
            target.physicsAttack((int)(attack*GlobalManager.GhostTimes), model);
            GlobalManager.GhostTimes++;
        }
    }
}
