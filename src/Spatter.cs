/*
 * Area skill run repeatedly. Once the cooldown has passed and an unfrozen enemy is in range, it
 * hits every living enemy around the gemstone for a share of its attack and slows each survivor by
 * half for 5 seconds. Damage waits until the gemstone's isAttackStopped flag is set.
 */
using UnityEngine;
using System;

public class Spatter :Ability{

    /// <summary>
    /// Guards the visual effect so it plays once per release, however many enemies are hit.
    /// </summary>
    private bool release;

    public override void Executive()
    {
        // The cooldown is reread from Params on each call.
        CoolingTime = Convert.ToSingle(Params[0]);
        if (Time.time - ReleaseTime > CoolingTime)
        {
            Gemstone gemstone = ReleaseUnit as Gemstone;
            // Params are scaled by 0.02, so a value of 150 gives a range of 3 units.
            float Range = Convert.ToSingle(Params[1]) * 0.02f;
            if (gemstone.gc.enemySet.Count>0 && ExecutionAttack(gemstone, Range))
            {
                if (gemstone.isAttackStopped)
                {
                    release = false;
                    // ReleaseTime is stamped only when a release actually happens, so a blocked
                    // attempt retries on the next call.
                    ReleaseTime = Time.time;
                    float HarmProportion = Convert.ToSingle(Params[2]);

                    // An indexed loop, not foreach, so the index can be stepped back below.
                    for (int i = 0; i < gemstone.gc.enemySet.Count; i++)
                    {
                        Enemy enemy = gemstone.gc.enemySet[i];
                        if (enemy != null && Vector3.Distance(enemy.transform.position, gemstone.transform.position) <= Range && enemy.Life > 0)
                        {

                            if (!release)
                            {
                                gemstone.gc.ImplementEffects(gemstone.transform, Range);
                                release = true;
                            }

                                // Example: HarmProportion 1.5 and AttackForce 40 deal 60.
                                enemy.physicsAttack((int)(HarmProportion * gemstone.AttackForce), gemstone);

                                if (enemy != null && enemy.Life > 0)
                                {
                                    DecelerateBuff decelerateBuff = new DecelerateBuff();
                                    decelerateBuff.buffCategory = BuffCategory.减速;
                                    decelerateBuff.value = 0.5f;
                                    decelerateBuff.EndTime = Time.time + 5;
                                    decelerateBuff.ParentUnit = gemstone;
                                    decelerateBuff.HurtUnit = enemy;
                                    decelerateBuff.Ability = this;
                                    enemy.addBuff(decelerateBuff);
                                }

                                if (enemy != null)
                                {
                                    if (enemy.Life <= 0)
                                    {
                                        // Stepping back keeps the next enemy from being skipped if
                                        // the dead one has left the list.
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

            }
        }

    
    public bool ExecutionAttack(Gemstone gemModel, float range)
    {
        // Frozen enemies (isFree, set by ImprisonmentBuff) never count as a reason to fire.
        foreach (Enemy enemy in gemModel.gc.enemySet)
        {
            if (!enemy.isFree)
            {
                if (enemy != null && Vector3.Distance(enemy.transform.position, gemModel.transform.position) <= range)
                {
                    return true;
                }
            }
            
        }
        return false;
    }

}
