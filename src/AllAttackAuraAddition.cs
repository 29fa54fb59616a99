/*
 * Grants a timed attack bonus to the whole team. Executive() attaches a buff to the controller's
 * global unit. Executive(Unit) raises one gem's attack while the ad bonus is on and fewer than
 * Params[1] seconds have passed since allAttackFaceTime.
 */
using System;
using System.Linq;
using UnityEngine;
/// <summary>
/// 全体攻击光环提升
/// </summary>
public class AllAttackAuraAddition : Ability
{
    public override void Executive()
    {
        Unit model =GemstoneController.gc.globleUnit;
        float attack = Convert.ToSingle(Params[0]);
        float bounsRange = Convert.ToSingle(Params[1]);

        AllIncreaseAttackForceBuff IAAB = new AllIncreaseAttackForceBuff();//全体加攻击的光环
        IAAB.buffCategory = BuffCategory.全体攻击;
        IAAB.value = attack;//0.1表示加宝石攻击对应10%
        IAAB.SystemStartTime = DateTime.Now;
        IAAB.ParentUnit = model;
        IAAB.HurtUnit = model;
        IAAB.Ability = this;
        GemstoneController.gc.globleUnit.addBuff(IAAB);
    }

    public override void Executive(Unit unit)
    {
        Gemstone gemstone = unit as Gemstone;
        // The gem counts only if a gem with the same ID on the same floor is in totalSumgemstone.
        // Unity's implicit bool on the result below treats no match as false.
        Gemstone teamGem = GemstoneController.gc.totalSumgemstone.FirstOrDefault(p => p.ID == gemstone.ID && p.floor.ID == gemstone.floor.ID);
        double wartime = 0;
        wartime = (DateTime.Now - GemstoneController.gc.allAttackFaceTime).TotalSeconds;
        float bounsTime = Convert.ToSingle(Params[1]);
        if (teamGem && (bounsTime - wartime > 0) && HeadlinesAds.headlinesAds.isAttackAds)//负数时停止增幅
        {
            float attack = Convert.ToSingle(Params[0]);
            // With AttackForceBase 200 and attack 0.1, the gain is 20, which is also recorded in
            // AllAttackForeAddition.
            unit.AttackForce = unit.AttackForce + (int)(unit.AttackForceBase * attack);
            unit.AllAttackForeAddition = (int)(unit.AttackForceBase * attack);
        }
    }
}
