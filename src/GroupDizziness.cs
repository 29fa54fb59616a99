/*
 * Stuns a group of enemies on a cooldown. When the gem is isAttackStopped and an enemy that is not
 * free is within range, it deals Params[2] damage to each living enemy in range and stuns the
 * survivors for Params[3] seconds. CoolingTime is reread from Params[0] on every call, and
 * ReleaseTime is set only when a cast goes ahead. The area effect plays once per cast, at the
 * first enemy hit.
 */
using System;
using UnityEngine;
/// <summary>
/// 群体眩晕
/// </summary>
public class GroupDizziness : Ability
{
    /// <summary>
    /// release is cleared at each cast, so the effect plays once per cast.
    /// </summary>
    private bool release = false;
    public override void Executive()
    {
        CoolingTime = Convert.ToSingle(Params[0]);
        if (Time.time - ReleaseTime > CoolingTime)
        {
            Gemstone model = ReleaseUnit as Gemstone;

            // A Params[1] of 150 gives a radius of 3 world units around the gem.
            float range = Convert.ToSingle(Params[1]) * 0.02f;
            if (model.gc.enemySet.Count > 0 && ExecutionAttack(model, range) && model.isAttackStopped)
            {
                ReleaseTime = Time.time;
                release = false;
                float harm = Convert.ToSingle(Params[2]);
                float time = Convert.ToSingle(Params[3]);
                for (int j = 0; j < model.gc.enemySet.Count; j++)
                {
                    Enemy item = model.gc.enemySet[j];
                    if (item != null && Vector3.Distance(item.transform.position, model.transform.position) <= range && item.Life > 0)
                    {
                        if (!release)
                        {
                            // Sitting inside the loop, the effect appears only when at least one
                            // living enemy is actually in range.
                            model.gc.ImplementEffects(model.transform, range);
                            release = true;
                        }
                        item.magicAttack((int)harm, model);
                        if (item != null && item.Life > 0)
                        {
                            /*加入眩晕buff*/
                            SwoonBuff swoonBuff = new SwoonBuff();//眩晕buff
                            swoonBuff.buffCategory = BuffCategory.眩晕;
                            float swoonTime = time;
                            if (item.UnitIsBoss)
                            {
                                // Bosses are stunned for half as long, so a 4-second stun lasts 2
                                // seconds.
                                swoonTime *= 0.5f;
                            }
                            swoonBuff.EndTime = Time.time + swoonTime;
                            swoonBuff.ParentUnit = model;
                            swoonBuff.HurtUnit = item;
                            swoonBuff.Ability = this;
                            item.GetComponent<Enemy>().addBuff(swoonBuff);
                        }
                        if (item != null)
                        {
                            if (item.Life <= 0)
                            {
                                // Reading slot j again keeps the next enemy from being skipped
                                // when a killed one has left enemySet.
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
    /// 判断技能的攻击范围内是否有未被眩晕怪物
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
