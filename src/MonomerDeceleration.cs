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
        // Params[1] is used as the duration in seconds.
        float range = Convert.ToSingle(Params[1]);
        DecelerateBuff candlelightBuff = new DecelerateBuff();//减速buff
        candlelightBuff.buffCategory = BuffCategory.减速;
        candlelightBuff.value = (float)(deceleration);
        candlelightBuff.EndTime = Time.time + range;
        candlelightBuff.ParentUnit = model;
        candlelightBuff.HurtUnit = target;
        candlelightBuff.Ability = this;
        (target).GetComponent<Enemy>().addBuff(candlelightBuff);
    }
}
