/*
 * Sets the casting gem's AttackCountBase to Params[0] truncated to an int, so 2.0 gives 2.
 */
using System;
/// <summary>
/// 多重攻击（双重攻击）
/// </summary>
public class MultipleAttacks : Ability
{
    public override void Executive()
    {
        Gemstone model =ReleaseUnit as Gemstone;
        float attackCount = Convert.ToSingle(Params[0]);
        model.AttackCountBase = (int)attackCount;
    }
}
