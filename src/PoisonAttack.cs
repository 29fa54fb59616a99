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
        PoisonBuff candlelightBuff = new PoisonBuff();
        candlelightBuff.buffCategory = BuffCategory.毒攻;
        candlelightBuff.value = (float)(value);
        // Ticks once per second until EndTime. For example, a 5 s poison gives about five ticks.
        candlelightBuff.IntervalTime = 1;
        candlelightBuff.ExecuteCategory = ExecuteCategory.周期;
        candlelightBuff.EndTime = UnityEngine.Time.time + time;
        candlelightBuff.ParentUnit = model;
        candlelightBuff.HurtUnit = target;
        candlelightBuff.Ability = this;
        (target).GetComponent<Enemy>().addBuff(candlelightBuff);
    }
}
