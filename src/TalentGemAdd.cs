// 天赋宝石数据类
public class TalentGemAdd
{
    // 对应宝石ID
    public int ID { get; set; }
    
    // 对应等级
    public int Level { get; set; }
    
    // 攻击力加成数值
    public int AttackAdd { get; set; }
}
