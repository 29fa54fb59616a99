/*
 * Sets the casting gem's isDes flag to false; nothing else changes.
 */
using UnityEngine;
public class IgnoringArmor : Ability
{
    public override void Executive()
    {
        Gemstone model = ReleaseUnit as Gemstone;
        model.isDes = false;
    }
}
