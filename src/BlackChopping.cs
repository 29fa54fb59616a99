/*
 * Kills a living target whose life is below a fraction of its maximum. With LifeBase 1000 and
 * Params[0] at 0.1, any target under 100 life dies, its remaining life counts as damage, the kill
 * is counted and the target is dropped from the gem's enemy list.
 */
using System;
using UnityEngine;
/// <summary>
/// 黑光手
/// </summary>
public class BlackChopping : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float lifeFraction = Convert.ToSingle(Params[0]);
        if (target.Life < target.LifeBase * lifeFraction && target.Life > 0)
        {
            model.GetComponent<Unit>().TotalHurt += target.Life;
            target.Life = 0;
            target.deathDestruction();
            model.TotalKill++;
            model.KillingIncreasesAttack();
            model.enemy.Remove(target as Enemy);
        }
    }
}
