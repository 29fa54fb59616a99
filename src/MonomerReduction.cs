/*
 * Puts a defense reduction of Params[0], truncated to an int, on the hit target for five seconds.
 * Each call adds a new buff with a new end time.
 */
using System;
using UnityEngine;
/// <summary>
/// 单体减伤
/// </summary>
public class MonomerReduction : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float defense = Convert.ToSingle(Params[0]);
        ReduceDefenseBuff reduceDefenseBuff = new ReduceDefenseBuff();
        reduceDefenseBuff.buffCategory = BuffCategory.减防;
        reduceDefenseBuff.value = (int)(defense);
        reduceDefenseBuff.EndTime = Time.time + 5;//减伤单体无持续时间，间隔刷新时间
        reduceDefenseBuff.ParentUnit = model;
        reduceDefenseBuff.HurtUnit = target;
        reduceDefenseBuff.Ability = this;
        (target).GetComponent<Enemy>().addBuff(reduceDefenseBuff);
    }
}
