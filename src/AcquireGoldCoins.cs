/*
 * On a successful roll, pays the casting gem a fixed amount of gold and shows it on the UI and as
 * floating text. The running total is kept in the gem's upperLimitGoldCoin so that it stays within
 * the cap in Params[2].
 */
using System;
using UnityEngine;
/// <summary>
/// 金币获取
/// </summary>
public class AcquireGoldCoins : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float probability = Convert.ToSingle(Params[0]);
        int acquireGold = Convert.ToInt16(Params[1]);
        float upperLimitGoldCoin = Convert.ToSingle(Params[2]);
        // Random.Range(1, 101) returns 1 to 100, so a probability of 0.3 passes on rolls 1 to 30.
        if (UnityEngine.Random.Range(1, 101) <= probability * 100)
        {
            if (model.upperLimitGoldCoin + acquireGold <= upperLimitGoldCoin)
            {
                model.gc.uic.GoldCoinDisPlay(acquireGold);
                model.upperLimitGoldCoin += acquireGold;
                model.gc.ProjectileDisplay("+" + acquireGold + GameData.getText("28"), new Color(1, 1, 0), model.gameObject, Vector3.zero);
            }
            else if (model.upperLimitGoldCoin < upperLimitGoldCoin)
            {
                // Only the room left under the cap is paid and shown.
                acquireGold = (int)(upperLimitGoldCoin - model.upperLimitGoldCoin);
                model.gc.uic.GoldCoinDisPlay(acquireGold);
                model.upperLimitGoldCoin += acquireGold;
                model.gc.ProjectileDisplay("+" + acquireGold + GameData.getText("28"), new Color(1, 1, 0), model.gameObject, Vector3.zero);
            }
        }
    }
}
