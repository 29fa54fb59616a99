using System;
using System.Collections.Generic;

/// <summary>
/// 战斗单位
/// </summary>
public class UnitData : ICloneable
{
    /// <summary>
    /// 数据库Id
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// 头像
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 姓名
    /// </summary>
    public int name { get; set; }

    /// <summary>
    /// 比例
    /// </summary>
    public float scale { get; set; }

    /// <summary>
    /// 英雄类型
    /// </summary>
    public int HeroCategory { get; set; }

    /// <summary>
    /// 生命值
    /// </summary>
    public int HP { get; set; }

    /// <summary>
    /// 魔法值
    /// </summary>
    public int MP { get; set; }

    /// <summary>
    /// 攻击力
    /// </summary>
    public int AttackForce { get; set; }

    /// <summary>
    /// 攻速
    /// </summary>
    public double AttackInterval { get; set; }

    /// <summary>
    /// 攻击距离
    /// </summary>
    public double AttackRange { get; set; }

    /// <summary>
    /// 移动速度（角色移动），(怪物建造砖块间隔可传送的距离)
    /// </summary>
    public double MoveSpeed { get; set; }

    /// <summary>
    /// 护甲
    /// </summary>
    public double Armor { get; set; }

    /// <summary>
    /// 体魄
    /// </summary>
    public int Power { get; set; }

    /// <summary>
    /// 灵敏
    /// </summary>
    public int Agile { get; set; }

    /// <summary>
    /// 智力
    /// </summary>
    public int Intelligence { get; set; }

    /// <summary>
    /// 攻击类型
    /// </summary>
    public int AttackCategory { get; set; }

    /// <summary>
    /// 护甲类型
    /// </summary>
    public int ArmorCategory { get; set; }

    /// <summary>
    /// 死亡后提供的经验
    /// </summary>
    public int SupplyExperience { get; set; }

    /// <summary>
    /// 掉落物品
    /// </summary>
    public List<SupplyThing> SupplyThings { get; set; }

    /// <summary>
    /// 攻击模式
    /// </summary>
    public int AttackMode { get; set; }

    /// <summary>
    /// 搜索范围
    /// </summary>
    public double SearchRange { get; set; }

    //------------------技能属性---------------------//

    /// <summary>
    /// 技能ID(ID 以逗号，分割)
    /// </summary>
    public List<int> Abilitys { get; set; }

    /// <summary>
    /// 技能等级(等级 以逗号，分割)
    /// </summary>
    public List<int> AbilitysLevel { get; set; }
    //------------------移动---------------------//

    /// <summary>
    /// 跟随范围（超过该距离会重新寻找路线）
    /// </summary>
    public double FollowRange { get; set; }

    /// <summary>
    /// 怪物类别
    /// </summary>
    public int MonsterCategory { get; set; }
    /// <summary>
    /// 单位介绍
    /// </summary>
    public string Description { get; set; }
    #region 克隆

    /// <summary>
    /// Shallow copy: the SupplyThings, Abilitys and AbilitysLevel lists are shared with the
    /// original, so changing a clone's list changes the source too.
    /// </summary>
    public object Clone() 
    {
        return MemberwiseClone();
    }
    #endregion
}

/// <summary>
/// 提供物品
/// </summary>
public class SupplyThing
{
    /// <summary>
    /// Category of item dropped; ID selects the item within that category.
    /// </summary>
    public int SupplyThingCagegory { get; set; }

    /// <summary>
    /// 概率
    /// </summary>
    public double Probability { get; set; }

    /// <summary>
    /// 个数
    /// </summary>
    public int Count { get; set; }

    /// <summary>
    /// 物品子类别的ID
    /// </summary>
    public int ID { get; set; }
}

/// <summary>
/// 初始化宝石自带属性
/// </summary>
public class InitialAbility
{
    /// <summary>
    /// 能力ID
    /// </summary>
    public int AbilityID { get; set; }

    /// <summary>
    /// 能力等级
    /// </summary>
    public int Level { get; set; }

}
