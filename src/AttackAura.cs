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
        // The range is Params[0] × 0.02 world units. The gem itself is also within range, so it
        // buffs itself too.
        float attack = Convert.ToSingle(Params[0]) * 0.02f;
        float bonusParam = Convert.ToSingle(Params[1]);
        foreach (var item in model.gc.totalSumgemstone)
        {
            if (Vector3.Distance(item.transform.position, model.transform.position) <= attack)
            {
                Gemstone GemStone = item.GetComponent<Gemstone>();
                IncreaseAttackForceBuff candlelightBuff = new IncreaseAttackForceBuff();//攻击buff
                candlelightBuff.buffCategory = BuffCategory.攻击;
                candlelightBuff.value = (float)bonusParam;//0.1表示加宝石攻击对应10%
                // The short lifetime means the buff lasts only while the aura keeps renewing it.
                candlelightBuff.EndTime = Time.time + 0.5f;
                candlelightBuff.ParentUnit = model;
                candlelightBuff.HurtUnit = GemStone;
                candlelightBuff.Ability = this;
                GemStone.addBuff(candlelightBuff);

            }
        }
    }
}
