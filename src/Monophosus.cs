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
        // Params[1] is the buff duration in seconds. Params[0] is passed through as the buff
        // value.
        float time = Convert.ToSingle(Params[1]);
        PossessedBuff candlelightBuff = new PossessedBuff();
        candlelightBuff.buffCategory = BuffCategory.嗜魔;
        candlelightBuff.value = (float)(attack);
        candlelightBuff.EndTime = Time.time + time;
        candlelightBuff.ParentUnit = model;
        candlelightBuff.HurtUnit = target;
        candlelightBuff.Ability = this;
        (target).GetComponent<Enemy>().addBuff(candlelightBuff);
    }
}
