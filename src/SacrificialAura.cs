/*
 * About once a second, damages each living enemy within range of the gem by a fraction of the
 * gem's attack and marks it with a one-second buff.
 */
using System;
using UnityEngine;
/// <summary>
/// 献祭光环
/// </summary>
public class SacrificialAura : Ability
{
    /// <summary>
    /// Accumulates frame time across calls. It keeps growing while there are no enemies or the gem
    /// is not isAttackStopped, so the next call that meets the conditions fires at once.
    /// </summary>
    float time;
    public override void Executive()
    {
        time += Time.deltaTime;
        Gemstone model = ReleaseUnit as Gemstone;
        float range = Convert.ToSingle(Params[0]) * 0.02f;
        float harm = Convert.ToSingle(Params[1]);
        if (time >= 1 && model.gc.enemySet.Count > 0 && model.isAttackStopped)
        {
            for (int j = 0; j < model.gc.enemySet.Count; j++)
            {
                Enemy item = model.gc.enemySet[j];
                if (item != null && Vector3.Distance(item.transform.position, model.transform.position) <= range && item.Life > 0)
                {
                    // Damage is AttackForce times Params[1], truncated, so 300 and 0.2 give 60.
                    item.magicAttack((int)(model.AttackForce * harm), model);
                    SacrificeBuff sacrificeBuff = new SacrificeBuff();//献祭
                    sacrificeBuff.buffCategory = BuffCategory.献祭;
                    sacrificeBuff.EndTime = Time.time + 1;
                    sacrificeBuff.ParentUnit = model;
                    sacrificeBuff.HurtUnit = item;
                    sacrificeBuff.Ability = this;
                    item.addBuff(sacrificeBuff);
                    if (item != null)
                    {
                        if (item.Life <= 0)
                        {
                            j--;
                        }
                    }
                    else
                    {
                        j--;
                    }
                }
            }
            // The timer is reset to zero rather than reduced by one, so any time past one second
            // is dropped.
            time = 0;
        }
    }
}
