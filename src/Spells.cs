/*
 * On a chance roll, deals magic damage equal to a share of the gemstone's attack.
 */
using UnityEngine;
using System;

public class Spells : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone gemModel = ReleaseUnit as Gemstone;
        float Prob = Convert.ToSingle(Params[0]);
        float HarmProportion= Convert.ToSingle(Params[1]);
        // Random.Range with ints excludes the max, so roll runs from 1 to 100; Prob 0.3 hits on 30
        // of those values.
        int roll = UnityEngine.Random.Range(1, 101);
        if (roll <= Prob * 100)
        {
            target.magicAttack((int)(HarmProportion * gemModel.AttackForce), gemModel);
        }
    }
}
