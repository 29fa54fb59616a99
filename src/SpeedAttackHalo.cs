/*
 * Aura that gives every gemstone within range a half-second attack speed buff, including the
 * caster itself at distance 0. Because the buff is so short, it must be run again and again to
 * stay on.
 */
using UnityEngine;
using System;

public class SpeedAttackHalo : Ability
{
    public override void Executive()
    {
        Gemstone gemModel = ReleaseUnit as Gemstone;
        // Range scales by 0.02, so 100 gives 2 units.
        float Range = Convert.ToSingle(Params[0]) * 0.02f;
        float speedProportion = Convert.ToSingle(Params[1]);

        foreach (Gemstone gemstone in gemModel.gc.totalSumgemstone)
        {
            
            if (Vector3.Distance(gemstone.transform.position, gemModel.transform.position) <= Range)
            {
                IncreaseAttackSpeedBuff increaseAttackSpeedBuff = new IncreaseAttackSpeedBuff();
                increaseAttackSpeedBuff.buffCategory = BuffCategory.攻速;
                // Speed share; for example, 0.2 adds a fifth of each gemstone's base speed.
                increaseAttackSpeedBuff.value = speedProportion;
                increaseAttackSpeedBuff.EndTime = Time.time + 0.5f;
                increaseAttackSpeedBuff.ParentUnit = gemModel;
                increaseAttackSpeedBuff.HurtUnit = gemstone;
                increaseAttackSpeedBuff.Ability = this;
                gemstone.GetComponent<Gemstone>().addBuff(increaseAttackSpeedBuff);
            }


        }
    }
    
}
