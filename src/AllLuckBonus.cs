/*
 * Attaches a luck buff carrying Params[0] to the controller's global unit, the same unit whose
 * ability list HeadlinesAds searches when it grants an ad reward.
 */
using System;
using UnityEngine;
/// <summary>
/// 全体幸运加成
/// </summary>
public class AllLuckBonus : Ability
{
    public override void Executive()
    {
        Unit model = GemstoneController.gc.globleUnit;
        float luck = Convert.ToSingle(Params[0]);
        float bounsRange = Convert.ToSingle(Params[1]);

        AllLuckBonusBuff luckBuff = new AllLuckBonusBuff();//全体加运气光环
        luckBuff.buffCategory = BuffCategory.全体运气;
        luckBuff.value = luck;//0.1表示加宝石运气对应10%
        luckBuff.SystemStartTime = DateTime.Now;
        luckBuff.ParentUnit = model;
        luckBuff.HurtUnit = model;
        luckBuff.Ability = this;
        GemstoneController.gc.globleUnit.addBuff(luckBuff);
    }
}
