using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// 道具
/// </summary>
public class Prop
{
    /// <summary>
    /// 道具ID
    /// </summary>
    public int ID { get; set; }

    /// <summary>
    /// 名称
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 图标
    /// </summary>
    public string Icon { get; set; }

    /// <summary>
    /// 描述
    /// </summary>
    public string Description { get; set; }
    
    /// <summary>
    /// 购买价格
    /// </summary>
    public PropPrice Price { get; set; }

    /// <summary>
    /// 是否可用
    /// </summary>
    public bool IsUse { get; set; }

    /// <summary>
    /// 类库
    /// </summary>
    public string Library { get; set; }

    /// <summary>
    /// 参数
    /// </summary>
    public object[] Params { get; set; }

    /// <summary>
    /// 释放该技能的宝石模型
    /// </summary>
    public Unit ParentUnit { get; set; }

    /// <summary>
    /// 技能大类
    /// </summary>
    public PropCategory PropCategory { get; set; }

    /// <summary>
    /// 冷却时间
    /// </summary>
    public double CoolingTime { get; set; }

    /// <summary>
    /// 上次释放时间
    /// </summary>
    public float ReleaseTime { get; set; }

    /// <summary>
    /// 是否当前游戏渲染有效
    /// </summary>
    public bool IsRender { get; set; }


    /// <summary>
    /// 合并类型
    /// </summary>
    public List<int> Combines { get; set; }

    /// <summary>
    /// 是否可以释放
    /// </summary>
    /// <returns></returns>
    public bool IsCanRelease()
    {
        // ReleaseTime 0 means never used, so the first use is allowed even before CoolingTime has
        // passed since startup. For example CoolingTime 30 at Time.time 5 still returns true.
        if (UnityEngine.Time.time - ReleaseTime >= CoolingTime || ReleaseTime == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 通过指定的技能主键获取技能实例实例对象
    /// </summary>
    /// <param name="ID">技能主键</param>
    /// <returns></returns>   
    public static Prop getSingle(int ID)
    {
        // Library must name a type Type.GetType can resolve, with a public parameterless
        // constructor, one public SetData method and Prop as a base. Otherwise GetType gives null
        // and CreateInstance throws, or the final cast throws.
        PropData propData = GameData.getSingleData<PropData>(ID);
        Type classType = Type.GetType(propData.Library);
        object instance = Activator.CreateInstance(classType);
        MethodInfo minfo = classType.GetMethod("SetData");
        // Invoke dispatches virtually, so a subclass override of SetData is the one that runs.
        minfo.Invoke(instance, new object[] { propData });
        return (Prop)instance;
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data"></param>
    public virtual void SetData(PropData data)
    {
        ID = data.ID;
        Title = data.Title;
        Icon = data.Icon;
        Description = data.Description;
        Price = data.Price;
        IsUse = data.IsUse;
        this.PropCategory = (PropCategory)data.PropCategory;        
        Params = data.Params;
        // CoolingTime is a double, compared in IsCanRelease against a float time difference.
        CoolingTime = data.CoolingTime;
        this.PropCategory = (PropCategory)data.PropCategory;
        Combines = data.Combines;        
    }

    /// <summary>
    /// 没有开始任何关卡时执行
    /// </summary>
    public virtual void BeforeRender() { }

    /// <summary>
    /// 每次重生时执行
    /// </summary>
    public virtual void RebirthExecute() { }

    /// <summary>
    /// 购买时执行
    /// </summary>
    public virtual void BuyExecute() { }

    /// <summary>
    /// 安装时执行
    /// </summary>
    public virtual void InstallExecute() { }

    /// <summary>
    /// 卸载时执行
    /// </summary>
    public virtual void UnInstallExecute() { }

    /// <summary>
    /// 使用时执行
    /// </summary>
    public virtual void UseExecute() { }

    /// <summary>
    /// 被动技能不停的执行
    /// </summary>
    public virtual void PassiveExecute() { }

    /// <summary>
    /// 受到伤害
    /// </summary>
    public virtual void TakeDamageExecute(Unit attacker, int hurt) { }

    /// <summary>
    /// 购买检查
    /// </summary>
    /// <returns></returns>
    public virtual bool IsPurchaseExecute()
    {
        // By default purchase is allowed; subclasses override this to block it.
        return true;
    }


    /// <summary>
    /// 攻击时执行
    /// </summary>
    /// <param name="target"></param>
    public virtual void HitExecute(Unit target, ref float propTimes) { }

  
}
