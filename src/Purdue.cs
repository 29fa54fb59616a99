/*
 * Credits Params[0] kills, truncated to an int, to one gem picked at random from totalSumgemstone.
 * It shows the kills as red floating text and calls that gem's KillingIncreasesAttack. The list
 * needs at least one gem.
 */
using System;
using UnityEngine;
/// <summary>
/// 杀敌数
/// </summary>
public class Purdue : Ability
{
    public override void Executive()
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float kills = Convert.ToSingle(Params[0]);
        int id = UnityEngine.Random.Range(0, model.gc.totalSumgemstone.Count);
        model.gc.ProjectileDisplay(("+" + (int)kills + GameData.getText("281") + "!").ToString(), new Color(1, 0, 0), model.gc.totalSumgemstone[id].gameObject, Vector3.zero);
        model.gc.totalSumgemstone[id].TotalKill += (int)kills;
        model.gc.totalSumgemstone[id].KillingIncreasesAttack();
    }
}
