/*
 * Copies the crit chance in Params[0] and the multiplier in Params[1] onto the casting gem.
 * Nothing is rolled here.
 */
using System;
using UnityEngine;
public class Crit : Ability
{
    public override void Executive()
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float probability = Convert.ToSingle(Params[0]);
        float magnification = Convert.ToSingle(Params[1]);
        model.Probability = probability;
        model.Magnification = magnification;
    }
}
