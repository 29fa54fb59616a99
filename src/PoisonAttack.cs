/*
 * Poisons the hit target with a periodic buff of value Params[0] on a one-second interval. The
 * buff ends Params[1] seconds after the hit, for example 5 seconds. PoisonAttackAddition reuses
 * this as it stands.
 */
using System;
/// <summary>
/// 剧毒攻击
/// </summary>
public class PoisonAttack : Ability
{
    public override void Executive(Unit target)
    {
        Gemstone model = ReleaseUnit as Gemstone;
        float value = Convert.ToSingle(Params[0]);
        float time = Convert.ToSingle(Params[1]);
        PoisonBuff poisonBuff = new PoisonBuff();
        poisonBuff.buffCategory = BuffCategory.毒攻;
        poisonBuff.value = value;
        poisonBuff.IntervalTime = 1;
        poisonBuff.ExecuteCategory = ExecuteCategory.周期;
        poisonBuff.EndTime = UnityEngine.Time.time + time;
        poisonBuff.ParentUnit = model;
        poisonBuff.HurtUnit = target;
        poisonBuff.Ability = this;
        (target).GetComponent<Enemy>().addBuff(poisonBuff);
    }
}
