/*
 * Binds enemies on a cooldown. When the gem is isAttackStopped and an enemy whose isFree is false
 * is within range, it puts a timed binding buff on up to Params[4] such enemies in range and shows
 * floating text on the gem for each one. CoolingTime is reread from Params[0] on every call.
 */
using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// 禁锢
/// </summary>
public class Imprisonment : Ability
{
    public override void Executive()
    {
        CoolingTime = Convert.ToSingle(Params[0]);
        if (Time.time - ReleaseTime > CoolingTime)
        {
            Gemstone model = ReleaseUnit as Gemstone;

            // Params[1] is rounded to a whole number before scaling, so 150.6 becomes 151 and a
            // radius of 3.02.
            float range = Convert.ToInt16(Params[1]) * 0.02f;
            if (model.gc.enemySet.Count > 0 && ExecutionAttack(model, range) && model.isAttackStopped)
            {
                // The duration, the enemy threshold and the bind limit are all rounded to
                // integers. The duration is in seconds.
                int imprisonmentTime = Convert.ToInt16(Params[2]);
                int enemyNumber = Convert.ToInt16(Params[3]);
                int releaseNumber = Convert.ToInt16(Params[4]);
                int NumberPlaced = 0;

                // Needs at least enemyNumber enemies with isFree false anywhere on the field, not
                // only within range. The cooldown starts only when the cast goes ahead.
                if (model.gc.enemySet.Count(a => !a.isFree) >= enemyNumber)
                {
                    ReleaseTime = Time.time;
                    // NumberPlaced is still 0 here, so this check passes unless releaseNumber is
                    // zero or less. In that case the cooldown has started but no enemy is bound.
                    if (NumberPlaced < releaseNumber)
                    {
                        foreach (Enemy item in model.gc.enemySet)
                        {
                            // Enemies whose isFree is true are skipped, so only enemies with the
                            // flag false receive the binding buff.
                            if (!item.isFree)
                            {
                                if (item != null && Vector3.Distance(item.transform.position, model.transform.position) <= range)
                                {
                                    /*加入禁锢buff*/
                                    ImprisonmentBuff imprisonmentBuff = new ImprisonmentBuff();
                                    imprisonmentBuff.buffCategory = BuffCategory.禁锢;
                                    imprisonmentBuff.EndTime = Time.time + imprisonmentTime;
                                    imprisonmentBuff.ParentUnit = model;
                                    imprisonmentBuff.HurtUnit = item;
                                    imprisonmentBuff.Ability = this;
                                    item.addBuff(imprisonmentBuff);
                                    NumberPlaced++;
                                    model.gc.ProjectileDisplay(((GameData.getText("377"))).ToString(), new Color(1, 1, 0), model.gameObject, Vector3.zero);
                                    // Returns once releaseNumber enemies are bound.
                                    if (NumberPlaced >= releaseNumber)
                                        return;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 判断技能的攻击范围内是否有未被禁锢怪物
    /// </summary>
    /// <param name="gemModel">宝石模型</param>
    /// <param name="range">范围</param>
    /// <returns></returns>
    public bool ExecutionAttack(Gemstone gemModel, float range)
    {
        // Returns true as soon as one enemy whose isFree is false lies within range of the gem.
        for (int i = 0; i < gemModel.gc.enemySet.Count; i++)
        {
            if (!gemModel.gc.enemySet[i].isFree)
            {
                Enemy enemy = gemModel.gc.enemySet[i];
                if (enemy != null && Vector3.Distance(enemy.transform.position, gemModel.transform.position) <= range)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
