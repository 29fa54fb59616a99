/*
 * Gives every enemy within range of the casting gem a defense-reduction buff that ends half a
 * second from now.
 */
using System;
using UnityEngine;
/// <summary>
/// 反洪光环
/// </summary>
public class AntiFloodAura : Ability
{
    public override void Executive()
    {
        Gemstone model = ReleaseUnit as Gemstone;
        // Params[0] is scaled by 0.02 into world distance, so 150 becomes 3.
        float range = Convert.ToSingle(Params[0]) * 0.02f;
        float damageReduction = Convert.ToSingle(Params[1]);
        foreach (var item in model.gc.enemySet)
        {
            if (Vector3.Distance(item.transform.position, model.transform.position) <= range)
            {
                ReduceDefenseBuff reduceDefenseBuff = new ReduceDefenseBuff();
                reduceDefenseBuff.buffCategory = BuffCategory.减防;
                // The reduction is truncated to an int, so 12.7 becomes 12.
                reduceDefenseBuff.value = (int)(damageReduction);
                reduceDefenseBuff.ParentUnit = model;
                reduceDefenseBuff.HurtUnit = item;
                reduceDefenseBuff.Ability = this;
                reduceDefenseBuff.EndTime = Time.time + 0.5f;
                item.GetComponent<Enemy>().addBuff(reduceDefenseBuff);
            }
        }
    }
}
