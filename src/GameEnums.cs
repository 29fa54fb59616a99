// 游戏用到的枚举。数据表里的枚举列由 LitJson 按整数读入，所以下面写明的数值要和 GameData 的数据一致。

/// <summary>
/// 广告奖励类型，数值就是全局单位的技能ID（Consts.GLOBLE_UNIT_ABILITYS）
/// </summary>
public enum AdvertisingBonusCategory
{
    提升攻击 = 99,
    提升运气 = 100
}

/// <summary>
/// 广告方式
/// </summary>
public enum AdvertisingMode
{
    头条广告
}

/// <summary>
/// 支付方式
/// </summary>
public enum PaymentMode
{
    本地安卓
}

/// <summary>
/// 兑换码奖励类型，和服务器的 AwardCategory 一致（GeneratePanel：0钻石 1绿叶）
/// </summary>
public enum AwardCategory
{
    钻石 = 0,
    绿叶 = 1
}

/// <summary>
/// 寻路格子上的物体类型
/// </summary>
public enum BodyCategory
{
}

/// <summary>
/// Buff 类型
/// </summary>
public enum BuffCategory
{
    攻击,
    攻速,
    全体攻击,
    全体运气,
    减速,
    减防,
    毒攻,
    嗜魔,
    献祭,
    眩晕,
    禁锢
}

/// <summary>
/// Buff 执行方式，0 为只执行一次
/// </summary>
public enum ExecuteCategory
{
    周期 = 1
}

/// <summary>
/// 单位阵营
/// </summary>
public enum CampCategory
{
    Friend,
    Enemy
}

/// <summary>
/// 寻路的八个方向
/// </summary>
public enum DirType
{
    North,
    South,
    West,
    East,
    WestNorth,
    WestSouth,
    EastNorth,
    EastSouth
}

/// <summary>
/// 寻路格子的类型，数值和 Floor.FloorCategory 一一对应；只有 NONE（即 Nothing）的格子可以通过
/// </summary>
public enum ElementCategory
{
    NONE = 0,
    Nothing = 0,
    Stone = 1,
    Gem = 2,
    Body = 3,
    Turning = 4
}

/// <summary>
/// 游戏模式，NoviceMode 和 Normal 的数值就是 UserData.GameMode（0新手 1正常）
/// </summary>
public enum GameMode
{
    NoviceMode = 0,
    Normal = 1,
    Match = 2,
    Sports = 3
}

/// <summary>
/// 宝石攻击对象，其余数值（0地面 1飞行）和 MoveCategory 相同，来自 GemData.AttackCategory
/// </summary>
public enum GemAttackCategory
{
    AttackAll = 2
}

/// <summary>
/// 单位移动方式
/// </summary>
public enum MoveCategory
{
    Land = 0,
    Fly = 1
}

/// <summary>
/// 宝石攻击模式，数值就是 UserData.AllAttackMode（文字 367~371）
/// </summary>
public enum GemAttackMode
{
    默认 = 0,
    攻击最前 = 1,
    攻击最后 = 2,
    攻击血量最大 = 3,
    攻击血量最小 = 4
}

/// <summary>
/// 宝石种类（GemCategoryDataID），普通宝石是 1~8
/// </summary>
public enum GemType
{
    Random = 9
}

/// <summary>
/// 天赋大类（TalentData.geniusCategory）
/// </summary>
public enum GeniusCategory
{
    Basics = 0,
    Gemstone = 1,
    Skill = 2
}

/// <summary>
/// 天赋在 talentsAdd 里的下标（TalentData.ID - 1）
/// </summary>
public enum GeniusType
{
    Gold = 0,
    IndependenceDay = 4,
    MaterialIsland = 5,
    Mobilization = 6,
    ACityTrip = 7
}

/// <summary>
/// 天赋在 talentsAdd 里的下标（TalentData.ID - 1）
/// </summary>
public enum TALENTS
{
    Gem_Evolution_Cost_Save_3_percent = 24
}

/// <summary>
/// 天赋描述里每个参数的类型：N 不显示，I 数值，F 百分比
/// </summary>
public enum TalentAttributeCategory
{
    N = 0,
    I = 1,
    F = 2
}

/// <summary>
/// 语言，名字就是 Resources/GameData 下的目录名
/// </summary>
public enum LanguageCategory
{
    English = 0,
    Chinese = 1,
    台灣 = 2
}

/// <summary>
/// 怪物类别
/// </summary>
public enum MonsterCategory
{
}

/// <summary>
/// 道具类别（PropData.PropCategory）
/// </summary>
public enum PropCategory
{
}

/// <summary>
/// 商店类型：1金币商店 2钻石商店（Commodity.shopType），其余按页签顺序
/// </summary>
public enum ShopType
{
    金币 = 1,
    钻石 = 2,
    石头 = 3,
    迷宫 = 4,
    地面 = 5,
    绿叶 = 6
}

/// <summary>
/// 开关状态，和 UserData 里的开关一致（0关 1开）
/// </summary>
public enum StatusType
{
    Off = 0,
    On = 1
}

/// <summary>
/// 宝石合成方式（TowerRecipeData.syntheticConditions）
/// </summary>
public enum TowerSynthesisType
{
    Basic = 0,
    Assisted = 1
}

/// <summary>
/// 技能触发时机（AbilityCategoryData.TriggerScene）
/// </summary>
public enum TriggerScene
{
    被动触发 = 0,
    全局主动触发 = 1,
    子弹击中触发 = 2,
    回合结束触发 = 3
}

/// <summary>
/// 单位类别
/// </summary>
public enum UnitCategory
{
}

/// <summary>
/// 微信分享场景，数值就是微信 SDK 的常量
/// </summary>
public enum WXScene
{
    WXSceneSession = 0,
    WXSceneTimeline = 1
}
