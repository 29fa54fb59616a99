/*
 * On hitting a target, plays an area effect there and deals physical splash damage to other living
 * enemies around it.
 */
using UnityEngine;
using System;

public class Sputtering : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone gemModel = ReleaseUnit as Gemstone;
        // Range scales by 0.02, so a Params[0] of 50 gives 1 unit.
        float Range = Convert.ToSingle(Params[0]) * 0.02f;
        float HarmProportion = Convert.ToSingle(Params[1]);
        gemModel.gc.ImplementEffects(target.transform, Range);
        for (int i = 0; i < gemModel.gc.enemySet.Count; i++)
        {
            Enemy enemy = gemModel.gc.enemySet[i];
            // The target itself is excluded, as are dead and null enemies.
            if (enemy != null && Vector3.Distance(enemy.transform.position, target.transform.position) <= Range && enemy != target && enemy.Life>0)
            {
                enemy.physicsAttack((int)(HarmProportion * gemModel.AttackForce), gemModel);

                if (enemy != null)
                {
                    if (enemy.Life <= 0)
                    {
                        // Steps back after a kill so that an enemy shifting into this slot is not
                        // skipped.
                        i--;
                    }
                }
                else
                {
                    i--;
                }
            }
        }
    }
}
