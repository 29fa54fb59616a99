/*
 * On a chance roll, stuns the target through SwoonBuff for a whole number of seconds, half as long
 * for bosses.
 */
using UnityEngine;
using System;

public class Stun : Ability {

    public override void Executive(Unit target)
    {
        Gemstone gemModel = ReleaseUnit as Gemstone;
        float Prob = Convert.ToSingle(Params[0]);
        int SwoonTime = Convert.ToInt16(Params[1]);
        int roll = UnityEngine.Random.Range(1, 101);
        if (roll <= Prob * 100)
        {
            SwoonBuff swoonBuff = new SwoonBuff();
            swoonBuff.buffCategory = BuffCategory.眩晕;
            if (target.UnitIsBoss)
            {
                // Halving truncates: 3 seconds on a boss becomes 1, and 1 becomes 0.
                SwoonTime = (int)(SwoonTime * 0.5f);
            }
            swoonBuff.EndTime = Time.time + SwoonTime;
            swoonBuff.ParentUnit = gemModel;
            swoonBuff.HurtUnit = target;
            swoonBuff.Ability = this;
            target.GetComponent<Enemy>().addBuff(swoonBuff);
        }
    }
}
