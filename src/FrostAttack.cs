/*
 * Fires a frost blast on a cooldown. When an enemy that is not free is within range of the gem,
 * the blast damages every living enemy within the same range of the target and slows those that
 * survive. CoolingTime is reread from Params[0] on every call, and ReleaseTime, kept on the
 * instance, is set only when a blast goes off.
 */
using System;
using UnityEngine;
/// <summary>
/// 冰霜鸡攻击
/// </summary>
public class FrostAttack : Ability
{
    public override void Executive(Unit target)
    {
        CoolingTime = Convert.ToSingle(Params[0]);
        // With Params[0] at 4 and ReleaseTime at 10, the next blast can happen only once Time.time
        // is past 14.
        if (Time.time - ReleaseTime > CoolingTime)
        {
            Gemstone model = ReleaseUnit as Gemstone;

            float range = Convert.ToSingle(Params[1]) * 0.02f;
            // ExecutionAttack measures from the gem. If no enemy qualifies, nothing happens and
            // the cooldown does not restart.
            if (model.gc.enemySet.Count > 0 && ExecutionAttack(model, range))
            {
                ReleaseTime = Time.time;
                float harm = Convert.ToSingle(Params[2]);
                // The area is centred on the target, so the loop below measures distance from the target
                // rather than from the gem.
                model.gc.ImplementEffects(target.transform, range);
                for (int j = 0; j < model.gc.enemySet.Count; j++)
                {
                    Enemy item = model.gc.enemySet[j];
                    if (item != null && Vector3.Distance(item.transform.position, target.transform.position) <= range && item.Life > 0)
                    {
                        // Damage is Params[2] truncated to an int. The slow, of strength Params[3]
                        // for Params[4] seconds, is added only if the enemy is still alive.
                        item.magicAttack((int)harm, model);
                        if (item != null && item.Life > 0)
                        {
                            float deceleration = Convert.ToSingle(Params[3]);
                            float time = Convert.ToSingle(Params[4]);
                            /*加入减速buff*/
                            DecelerateBuff decelerateBuff = new DecelerateBuff();//减速buff
                            decelerateBuff.buffCategory = BuffCategory.减速;
                            decelerateBuff.value = deceleration;
                            decelerateBuff.EndTime = Time.time + time;
                            decelerateBuff.ParentUnit = model;
                            decelerateBuff.HurtUnit = item;
                            decelerateBuff.Ability = this;
                            item.GetComponent<Enemy>().addBuff(decelerateBuff);
                        }
                        if (item != null)
                        {
                            if (item.Life <= 0)
                            {
                                // Stepping back makes the loop read slot j again, so the next
                                // enemy is not skipped when a killed one has left enemySet.
                                j--;
                            }
                        }
                        else
                        {
                            j--;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 判断技能的攻击范围内是否有未被冰冻怪物
    /// </summary>
    /// <param name="gemModel">宝石模型</param>
    /// <param name="range">范围</param>
    /// <returns></returns>
    public bool ExecutionAttack(Gemstone gemModel, float range)
    {
        // Only enemies whose isFree is false count, and the first one within range of the gem
        // returns true.
        for (int i = 0; i < gemModel.gc.enemySet.Count; i++)
        {
            if (!gemModel.gc.enemySet[i].isFree)
            {
                Enemy model = gemModel.gc.enemySet[i];
                if (model != null && Vector3.Distance(model.transform.position, gemModel.transform.position) <= range)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
