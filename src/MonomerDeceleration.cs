/*
 * Slows the hit target by Params[0] for Params[1] seconds; a duration of 2 ends the slow 2 seconds
 * after the hit. The target must carry an Enemy component. MonomerDecelerationAddition reuses this
 * unchanged.
 */
using System;
using UnityEngine;
/// <summary>
/// 单体减速
/// </summary>
public class MonomerDeceleration : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float deceleration = Convert.ToSingle(Params[0]);
        float duration = Convert.ToSingle(Params[1]);
        DecelerateBuff decelerateBuff = new DecelerateBuff();//减速buff
        decelerateBuff.buffCategory = BuffCategory.减速;
        decelerateBuff.value = deceleration;
        decelerateBuff.EndTime = Time.time + duration;
        decelerateBuff.ParentUnit = model;
        decelerateBuff.HurtUnit = target;
        decelerateBuff.Ability = this;
        (target).GetComponent<Enemy>().addBuff(decelerateBuff);
    }
}
