namespace Core
{
    /// <summary>
    /// 属性类型
    /// </summary>
    public enum AttributeCategory
    {
        HP,
        MP,
        Attack,
        AttackInterval,
        AttackRange,
        Armor,
        Power,
        Agile,
        Intelligence
    }

    /// <summary>
    /// 装备类别
    /// </summary>
    public enum EquipmentCategory
    {
        NoAbility,         //无能力装备
        InitiativeAbility,//主动技能装备
        PassiveAbility  //被动技能装备

    }

    /// <summary>
    /// 英雄类型
    /// </summary>
    public enum HeroCategory
    {
        /// <summary>
        /// These share names with AttributeCategory, but their values are 0–2 there versus 6–8.
        /// </summary>
        Power,     //力量类型英雄
        Agile,     //敏捷类型英雄
        Intelligence     //智力类型英雄
    }

    /// <summary>
    /// 特殊怪物类型
    /// </summary>
    public enum SpecialMonsterCategory
    {
        Rabbit,      //兔子
        Mirror,      //镜子
        Bear,        //黑熊
        EmployStoreMan,    //雇佣商人
        EmployMage,     //雇佣法师
        EmployElves,    //雇佣精灵
        MonsterMirror  //魔镜
    }
    /// <summary>
    /// 补给物品类型
    /// </summary>
    public enum SupplyThingCagegory
    {
        Gold,       //金币
        Wood,       //木头
        Equipment      //装备

    }


    /// <summary>
    /// 攻击方式
    /// </summary>
    public enum AttackCategory
    {
        Hero,       //英雄
        Normal,      //物理
        Pierce,      //穿刺
        Siege,       //攻城
        Chaos,       //混乱
        Magic        //魔法
    }

    /// <summary>
    /// 护甲类型
    /// </summary>
    public enum ArmorCategory
    {
        Unarmored,      //无甲
        Light,          //轻甲
        Medium,          //中甲
        Heavy,           //重甲
        Hero,            //英雄
        Fort             //城堡
    }

    /// <summary>
    /// 英雄动画状态
    /// </summary>
    public enum HeroAnimationState
    {
        /// <summary>
        /// The values are implicit and match the numbers in the comments. Inserting or reordering a
        /// member shifts every later value, and any value kept as an int.
        /// </summary>
        Walk,               //移动 0
        Attack,             //攻击 1
        Critical,           //暴击 2
        Shoot,              //射击 3
        Death,              //死亡 4
        Idle,               //闲置 5
        Skill               //技能 6
    }


    /// <summary>
    /// 怪物动画状态
    /// </summary>
    public enum MonsterAnimationState
    {
        /// <summary>
        /// Death is 2 here but 4 in HeroAnimationState.
        /// </summary>
        Walk,          //移动
        Attack,        //攻击
        Death,         //死亡
        Idle,          //闲置
        Skill,         //技能
        Victory        //胜利
    }
    /// <summary>
    /// 单位阵营
    /// </summary>
    public enum UnitGroup
    {
        /// <summary>
        /// ToString returns these Chinese identifiers exactly as written.
        /// </summary>
        正义,
        邪恶
    }

    /// <summary>
    /// 攻击类型
    /// </summary>
    public enum AttackMode
    {
        Normal,       //普通攻击
        Magic,        //魔法攻击  
        Arrow         //射击
    }

    /// <summary>
    /// 单位动作
    /// </summary>
    public enum UnitState
    {
        /// <summary>
        /// These numbers do not match HeroAnimationState, where Walk is 0 and Attack is 1. A cast
        /// between the two maps by number, so Attack would become Walk. Convert by name or by case
        /// instead.
        /// </summary>
        Attack,         //攻击 0
        Idle,           //闲置 1
        Walk,           //移动 2
        Death,          //死亡 3
        Skill,           //技能 4
        Victory         //胜利 5
    }

}
