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
        // Params[0] is scaled by 0.02 to world units. For example, 150 gives a radius of 3.
        float defense = Convert.ToSingle(Params[0]) * 0.02f;
        float damageReduction = Convert.ToSingle(Params[1]);
        foreach (var item in model.gc.enemySet)
        {
            if (Vector3.Distance(item.transform.position, model.transform.position) <= defense)
            {
                ReduceDefenseBuff candlelightBuff = new ReduceDefenseBuff();
                candlelightBuff.buffCategory = BuffCategory.减防;
                candlelightBuff.value = (int)(damageReduction);
                candlelightBuff.ParentUnit = model;
                candlelightBuff.HurtUnit = item;
                candlelightBuff.Ability = this;
                // The 0.5 s lifetime lets the debuff lapse soon after an enemy leaves range unless
                // the aura renews it.
                candlelightBuff.EndTime = Time.time + 0.5f;
                item.GetComponent<Enemy>().addBuff(candlelightBuff);
            }
        }
    }
}
