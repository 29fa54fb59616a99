/*
 * Slows each enemy within the casting gem's AttackRange for half a second, using the deceleration
 * in Params[0].
 */
using System;
using UnityEngine;
/// <summary>
/// 熵减光环
/// </summary>
public class EntropicAura : Ability
{
    public override void Executive()
    {
        Gemstone model = ReleaseUnit as Gemstone;
        int attackRange = model.AttackRange;
        float deceleration = Convert.ToSingle(Params[0]);
        foreach (var item in model.gc.enemySet)
        {
            // Unlike the other auras, the distance here is the gem's AttackRange as it stands,
            // with no 0.02 scaling of a parameter.
            if (Vector3.Distance(item.transform.position, model.transform.position) <= attackRange)
            {
                DecelerateBuff decelerateBuff = new DecelerateBuff();//减速buff
                decelerateBuff.buffCategory = BuffCategory.减速;
                decelerateBuff.value = deceleration;
                decelerateBuff.EndTime = Time.time + 0.5f;
                decelerateBuff.ParentUnit = model;
                decelerateBuff.HurtUnit = item;
                decelerateBuff.Ability = this;
                item.GetComponent<Enemy>().addBuff(decelerateBuff);
            }
        }
    }
}
