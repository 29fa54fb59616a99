/*
 * Gives each gem within range of the caster an attack buff of Params[1] that ends half a second
 * later. The caster is included, since its distance to itself is zero.
 */
using System;
using UnityEngine;
/// <summary>
/// 攻击光环
/// </summary>
public class AttackAura : Ability
{
    public override void Executive()
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float range = Convert.ToSingle(Params[0]) * 0.02f;
        float bonusParam = Convert.ToSingle(Params[1]);
        foreach (var item in model.gc.totalSumgemstone)
        {
            if (Vector3.Distance(item.transform.position, model.transform.position) <= range)
            {
                Gemstone GemStone = item.GetComponent<Gemstone>();
                IncreaseAttackForceBuff attackBuff = new IncreaseAttackForceBuff();//攻击buff
                attackBuff.buffCategory = BuffCategory.攻击;
                attackBuff.value = bonusParam;//0.1表示加宝石攻击对应10%
                // Because the buff ends so soon, it lapses shortly after a gem leaves range unless
                // Executive is called again.
                attackBuff.EndTime = Time.time + 0.5f;
                attackBuff.ParentUnit = model;
                attackBuff.HurtUnit = GemStone;
                attackBuff.Ability = this;
                GemStone.addBuff(attackBuff);

            }
        }
    }
}
