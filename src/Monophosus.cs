/*
 * Marks the hit target with a buff carrying Params[0] for Params[1] seconds, with the casting gem
 * as ParentUnit. The target must have an Enemy component.
 */
using System;
using UnityEngine;
/// <summary>
/// 嗜魔
/// </summary>
public class Monophosus : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float attack = Convert.ToSingle(Params[0]);
        float time = Convert.ToSingle(Params[1]);
        PossessedBuff possessedBuff = new PossessedBuff();
        possessedBuff.buffCategory = BuffCategory.嗜魔;
        possessedBuff.value = attack;
        possessedBuff.EndTime = Time.time + time;
        possessedBuff.ParentUnit = model;
        possessedBuff.HurtUnit = target;
        possessedBuff.Ability = this;
        (target).GetComponent<Enemy>().addBuff(possessedBuff);
    }
}
