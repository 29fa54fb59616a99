/*
 * Builds skill objects from game data and turns their stored parameters into live values and a
 * description. getSingle resolves the concrete subclass named by the category's Library string,
 * creates it by reflection, then runs loadData, RefreshAbility and AbilityDescription in that
 * order, since each step reads what the one before wrote: first ParamsBase, then Params.
 * Subclasses override Executive() or Executive(Unit) and read their settings from Params and
 * ReleaseUnit. AbilityCategory is a plain record rebuilt from category data on each lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
/// <summary>
/// 技能基类
/// </summary>
public class Ability
{
    /// <summary>
    /// ID说明
    /// </summary>
    public int ID { get; set; }
    /// <summary>
    /// 技能描述
    /// </summary>
    public string Description { get; set; }
    /// <summary>
    /// 技能类别
    /// </summary>
    public AbilityCategory AbilityCategory { get; set; }
    /// <summary>
    /// 技能类别说明ID
    /// </summary>
    public int AbilityCategoryID { get; set; }
    /// <summary>
    /// 技能等级
    /// </summary>
    public int Level { get; set; }
    /// <summary>
    /// 释放单位
    /// </summary>
    public Unit ReleaseUnit { get; set; }
    /// <summary>
    /// 技能参数基础值
    /// </summary>
    public object[] ParamsBase { get; set; }
    /// <summary>
    /// 技能参数实际值
    /// </summary>
    public object[] Params { get; set; }
    /// <summary>
    /// 技能参数增加值
    /// </summary>
    public float[] ParamsAdd { get; set; }
    /// <summary>
    /// 释放时间
    /// </summary>
    public float ReleaseTime { get; set; }
    /// <summary>
    /// 冷却时间
    /// </summary>
    public float CoolingTime { get; set; }

    /// <summary>
    /// The base overloads do nothing, so calling an overload that a subclass does not override has
    /// no effect.
    /// </summary>
    public virtual void Executive() { }
    public virtual void Executive(Unit target) { }
    #region 获取技能
    /// <summary>
    /// 获取技能
    /// </summary>
    /// <param name="ID">技能唯一ID</param>
    /// <returns></returns>
    public static Ability getSingle(int ID)
    {
        AbilityData ad = GameData.getSingleData<AbilityData>(ID);
        AbilityCategoryData acd = GameData.getSingleData<AbilityCategoryData>(ad.AbilityCategoryID);
        //通过反射调用对应技能类
        Type abilityType = Type.GetType(acd.Library);
        object obj = Activator.CreateInstance(abilityType);
        // Because loadData is virtual, invoking it by reflection still runs a subclass override.
        // It must come first because it fills ParamsBase.
        abilityType.GetMethod(nameof(Ability.loadData)).Invoke(obj, new object[] { ID });
        ((Ability)obj).RefreshAbility(acd);
        ((Ability)obj).AbilityDescription(acd);

        return (Ability)obj;
    }
    /// <summary>
    ///根据技能类型ID和等级获取技能
    /// </summary>
    /// <param name="categoryID">技能类型ID</param>
    /// <param name="level">技能等级</param>
    /// <returns></returns>
    public static Ability getSingle(int categoryID, int level)
    {
        // Takes the first record matching both category and level. First throws
        // InvalidOperationException when no record matches.
        return getSingle(GameData.getAllData<AbilityData>().Where(p => p.AbilityCategoryID == categoryID && p.Level==level).First().ID);
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="ID"></param>
    public virtual void loadData(int ID)
    {
        AbilityData ad = GameData.getSingleData<AbilityData>(ID);

        this.ID = ad.ID;
        this.Level = ad.Level;
        this.AbilityCategoryID = ad.AbilityCategoryID;
        this.CoolingTime = (float)ad.CoolingTime;
        // Builds a new AbilityCategory on each call. The global:: prefix names the type rather
        // than this class's AbilityCategory property.
        this.AbilityCategory = global::AbilityCategory.getSingle(ad.AbilityCategoryID);
        this.ParamsBase = ad.Params;
    }
    /// <summary>
    /// 刷新属性参数
    /// </summary>
    /// <param name="acd"></param>
    void RefreshAbility(AbilityCategoryData acd)
    {
        // ParamsAdd starts as all zeros, one slot per base parameter, so with no equipped talents
        // Params equals ParamsBase.
        ParamsAdd = new float[ParamsBase.Length];
        if (acd.PromotionTalent == 1)
        {
            List<TalentData> talentlist = GameData.getAllData<TalentData>();
            UserData ud = GlobalManager.getUserData();
            for (int i = 0; i < talentlist.Count; i++)
            {
                // A talent applies only when it is a skill talent for this category and its index,
                // ID - 1, is in the user's equipped list. The same index picks its level from
                // ud.talents.
                if (talentlist[i].geniusCategory == GeniusCategory.Skill && talentlist[i].AbilityCategoryID == acd.ID
                    && ud.EquiTalents.Contains(talentlist[i].ID - 1))
                {
                    UpgradingSkillValue(talentlist[i].AbilityAdd, ud.talents[talentlist[i].ID - 1]);
                }
            }
        }
        Params = new object[ParamsBase.Length];
        for (int i = 0; i < ParamsBase.Length; i++)
        {
            // Each parameter becomes a float sum: base 0.1 plus added 0.15 gives 0.25.
            Params[i] = Convert.ToSingle(ParamsBase[i]) + Convert.ToSingle(ParamsAdd[i]);
        }
    }

    /// <summary>
    /// 提升技能基础值
    /// </summary>
    /// <param name="promote"></param>
    /// <param name="level"></param>
    void UpgradingSkillValue(float[] promote, float level)
    {
        //初始化参数值
        for (int i = 0; i < ParamsBase.Length; i++)
        {
            // Only nonzero promote entries are written, and they replace the slot's value. promote
            // {0.05, 0} at level 3 sets ParamsAdd[0] to 0.15 and leaves ParamsAdd[1] as it was.
            // promote needs at least as many entries as ParamsBase.
            if (promote[i] != 0)
            {
                ParamsAdd[i] = promote[i] * level;
            }
        }
    }
    /// <summary>
    /// 描述说明拼接
    /// </summary>
    /// <param name="acd"></param>
    void AbilityDescription(AbilityCategoryData acd)
    {
        if (Params.Length != 0)
        {
            // ParameterType is indexed at each Params position, so it needs at least as many
            // entries as Params.
            object[] descriptionArgs = new object[acd.ParameterType.Length];
            for (int i = 0; i < Params.Length; i++)
            {
                // Type 0 parameters appear as whole percentages, so 0.25 becomes "25". Other types
                // pass the raw float.
                if (acd.ParameterType[i] == 0)
                {
                    if (Convert.ToSingle(Params[i]) * 1000 % 10 != 0)
                    {
                        descriptionArgs[i] = (Convert.ToSingle(Params[i]) * 100).ToString("f0");
                    }
                    else
                    {
                        descriptionArgs[i] = (Convert.ToSingle(Params[i]) * 100).ToString("f0");
                    }
                }
                else
                {
                    descriptionArgs[i] = Convert.ToSingle(Params[i]);
                }
            }
            // acd.Description is a format string whose {0}, {1}, ... placeholders are filled in
            // order from descriptionArgs.
            Description = string.Format(acd.Description, descriptionArgs);
        }
        else
        {
            // With no parameters, the category text is used as is, with no formatting.
            Description = acd.Description;
        }
    }
    #endregion
}
/// <summary>
/// 技能类别
/// </summary>
public class AbilityCategory
{
    /// <summary>
    /// 唯一ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 名称
    /// </summary>
    public string Title;
    /// <summary>
    /// 说明
    /// 含参数说明的 应为“%*%”
    /// </summary>
    public string Description;
    /// <summary>
    /// 触发场景
    /// </summary>
    public TriggerScene TriggerScene { get; set; }
    /// <summary>
    /// 叠加判断ID
    /// 用以判断多个技能之间是否能够叠加
    /// </summary>
    public int SuperpositionID { get; set; }

    #region 获取技能类别
    /// <summary>
    /// 根据ID获取技能类别
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public static AbilityCategory getSingle(int ID)
    {
        // Each call reads the data again and returns a new instance. TriggerScene is cast from its
        // stored integer.
        AbilityCategoryData acd = GameData.getSingleData<AbilityCategoryData>(ID);
        return new AbilityCategory()
        {
            ID = acd.ID,
            Title = acd.Title,
            Description = acd.Description,
            TriggerScene = (TriggerScene)acd.TriggerScene,
            SuperpositionID = acd.SuperpositionID
        };
    }
    #endregion
}
