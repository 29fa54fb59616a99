/*
 * Base class for game units that carry stats, a buff list and abilities. SetData fills gem stats
 * and abilities from GemData. Buffs enter through addBuff and advance each frame through
 * buffUpdate, which uses game time, or buffUpdateSystem, which uses wall-clock time. magicAttack
 * and physicsAttack share one mitigation formula, credit damage and kills to the attacking unit,
 * and call the virtual deathDestruction when life reaches zero.
 */
using System.Collections.Generic;
using System;
using LitJson;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
//单体基类
public class Unit : MonoBehaviour{
	public Unit()
	{
		// Each instance gets a fresh GUID string, so UID differs between units even when they
		// share the same ID.
		UID = System.Guid.NewGuid().ToString();
	}
	public string UID {get;private set;}
	public int ID {get;set;}
    public string Title { get; set; }//名字
    public string Code { get; set; }//兵种分类
	public int GemCategoryDataID { get; set; }//宝石分类ID
    public int GemSeriesID { get; set; }//宝石系列ID
    public int level { get; set; }//怪物等级
    public int levelUp { get; set; }//升级需求
    public int levelGold { get; set; }//升级需求宝箱
    public string desc { get; set; }//简介
    public int AttackCategory { get; set; }//攻击方式
    public float Probability { get; set; }
	public float Magnification {get;set;}
	public int[] AbilitysID {get;set;}
	public string Description {get;set;}//宝石描述
	public string PicName { get; set; }
	public UnitCategory UnitCategory {get;set;}
	public string NameAbbreviation { get; set; }//宝石名称缩写
	public CampCategory CampCategory {get;set;}
	private long life;
    public long Life
    {
        get { return life; }
        set { life = value; }
    }
	public long LifeBase {get;set;}
	public int LifeAddition {get;set;}
	public int AttackForce {get;set;}
	public int AttackForeAddition{get;set;}
	public int AttackForeAddKill{get;set;}
	public int AttackForeAddSeries{get;set;}
    public int AttackForeAddScen { get; set; }
    public int AttackForeAddEnm { get; set; }
	public int AllAttackForeAddition{get;set;}
	public int AttackForceBase {get;set;}
	public int Defense {get;set;}
	public int DefenseAddition {get;set;}
	public int DefenseBase {get;set;}
	public int MagicResistance {get;set;}
	public int MagicResistanceAddition {get;set;}
	public int MagicResistanceBase {get;set;}
	public int AttackRange {get;set;}
	public double AttackSpeed {get;set;}
	public double AttackSpeedAddition {get;set;}
	public double AttackSpeedBase {get;set;}
	public GemAttackCategory GemAttackCategory{get;set;}
	public int MoveSpeed {get;set;}
	public int MoveSpeedAddition {get;set;}
	public int MoveSpeedBase {get;set;}
	public MoveCategory MoveCategory {get;set;}
	public MonsterCategory MonsterCategory {get;set;}
	public int AttackCount {get;set;}
	public int AttackCountBase {get;set;}
	public float LastAttackTime {get;set;}
	public int KillCount {get;set;}
	public bool UnitIsBoss {get;set;}
	public bool isDes{ get; set; }
    /// <summary>
    /// Null until SetData or AllAbilitysSetData builds it; both executeAbility overloads skip a
    /// null list.
    /// </summary>
    public List<Ability> Abilitys {get;set;}
	/// <summary>
	/// Changed through addBuff and the two update loops, which remove expired entries.
	/// </summary>
	public List<Buff> Buffs = new List<Buff>();
    public Enemy target { get; set; }
    public long TotalHurt { get; set; }
    public int TotalKill { get; set; }

    private bool isWalk = true;
    public bool IsWalk
    {
        get { return isWalk; }
        set { isWalk = value; }
    }
    public string bulletColor { get; set; }//发射子弹颜色

    public bool isFree;
    public bool IsFree
    {
        get { return isFree; }
        set { isFree = value; }
    }
	/// <summary>
	/// 执行Buff帧事件
	/// </summary>
	public void buffUpdate()
	{
		// After a removal n steps back, so the buff that shifts into slot n is still handled this
		// frame.
		for (int n = 0; n < Buffs.Count; n++) {
			Buff buff = Buffs [n];
			// An expired buff undoes its effect before it is removed.
			if (Time.time >= buff.EndTime) {
				buff.removeFrom (this);
				Buffs.Remove (buff);
				n--;
				continue;
			}
			// A buff's one-time effect runs on the first update that sees it, which also starts
			// its interval timer.
			if (!buff.isFirstExecute) {
				buff.execute (this);
				buff.isFirstExecute = true;
				buff.LastExecuteTime = Time.time;
			}
			if (buff.ExecuteCategory == ExecuteCategory.周期) {
				// Periodic buffs tick once more than IntervalTime seconds have passed since the
				// last tick. For example, with interval 1 and a start at 10.0, the first tick
				// comes on the first frame after 11.0.
				if (Time.time - buff.LastExecuteTime > buff.IntervalTime) {
					buff.executeInterval (this);
					buff.LastExecuteTime = Time.time;
				}
			}
		}
	}
    public void buffUpdateSystem()
    {
        for (int n = 0; n < Buffs.Count; n++)
        {
            Buff buff = Buffs[n];
            // Expiry here compares DateTime.Now with SystemStartTime against the fixed
            // ADVERTISEMENT_BUFF_TIME, so it counts real time rather than Time.time; EndTime and
            // intervals are not used.
            if ((System.DateTime.Now - buff.SystemStartTime).TotalSeconds >= Consts.ADVERTISEMENT_BUFF_TIME)
            {
                buff.removeFrom(this);
                Buffs.Remove(buff);
                n--;
                continue;
            }
            if (!buff.isFirstExecute)
            {
                buff.execute(this);
                buff.isFirstExecute = true;
                buff.LastExecuteTime = Time.time;
                continue;
            }
        }
    }
    /// <summary>
    /// 使用添加Buff
    /// </summary>
    /// <param name="buff"></param>
    public void addBuff(Buff buff)
    {
        // Superposable categories allow one buff per category per ParentUnit; a second buff from
        // the same parent is dropped.
        if (SuperposableBuff(buff.buffCategory))
        {
            foreach(Buff item in Buffs)
            {
                if(item.ParentUnit==buff.ParentUnit&& buff.buffCategory == item.buffCategory)
                {
                    return;
                }
            }
        }
        else
        {
            foreach (Buff item in Buffs)
            {
                // Other buffs clash when they have the same runtime type and the same
                // SuperpositionID.
                if (item.GetType() == buff.GetType()&&item.Ability.AbilityCategory.SuperpositionID==buff.Ability.AbilityCategory.SuperpositionID)
                {
                    if (item.buffCategory == BuffCategory.全体攻击)
                    {
                        // For BuffCategory.全体攻击, the existing buff's end time is pushed to now
                        // plus ADVERTISEMENT_BUFF_TIME.
                        item.EndTime = Time.time + Consts.ADVERTISEMENT_BUFF_TIME;
                    }
                    else
                    {
                        // Only a stronger value replaces the old buff: old 10 and new 15 replaces
                        // it, while new 10 is discarded.
                        if (buff.value > item.value)
                        {

                            // removeFrom is called only if execute has run, since only then was
                            // the effect applied.
                            if (item.isFirstExecute)
                            {
                                item.removeFrom(this);
                            }
                            Buffs.Remove(item);
                            Buffs.Add(buff);
                        }
                        // Returning right after Buffs changes also leaves the foreach before its
                        // enumerator can step over the modified list.
                        return;
                    }
                }
            }
        }
        Buffs.Add(buff);
    }
    /// <summary>
    /// True when the category appears in Consts.SuperposableBuffS.
    /// </summary>
    private bool SuperposableBuff(BuffCategory buffCategory)
    {
        foreach(BuffCategory category in Consts.SuperposableBuffS)
        {
            if(category== buffCategory)
            {
                return true;
            }
        }
        return false;
    }
	/// <summary>
	/// 武器自身技能调用
	/// </summary>
	/// <param name="triggerScene">Trigger scene.</param>
	public void executeAbility(TriggerScene triggerScene)
	{
		if (Abilitys!=null) {
			foreach (var ability in Abilitys) {
				// Runs every ability whose trigger scene matches, in list order.
				if (ability.AbilityCategory.TriggerScene == triggerScene) {
					ability.Executive ();
				}
			}
		}
	}
    /// <summary>
    /// 武器自身技能调用
    /// </summary>
    /// <param name="triggerScene">Trigger scene.</param>
    public void executeAbility(TriggerScene triggerScene, Unit target)
    {
        if (Abilitys != null)
        {
            foreach (var ability in Abilitys)
            {
                if (ability.AbilityCategory.TriggerScene == triggerScene)
                {
                    // Uses the same filter as the overload above and passes the given unit to each
                    // ability.
                    ability.Executive(target);
                }
            }
        }
    }
    /// <summary>
    /// 魔法伤害
    /// </summary>
    /// <param name="force">魔法攻击
    /// </param>
    /// <param name="unit">有技能武器</param> 
    public void magicAttack(int force, Unit unit){
        // Resistance R scales damage by 1 - 0.06R / (1 + 0.06|R|), truncated. R 10 and force 100
        // give 62, while R -10 gives 137, more than the force.
        int hurt=(int)((1 - ((float)MagicResistance * 0.06 / (1 + Mathf.Abs(MagicResistance) * 0.06))) * force);
		this.Life -= hurt;
        if (unit!=null)
        {
            unit.TotalHurt += hurt;
        }
		// Compares the backing field, which Life sets directly.
		if(this.life<=0){//击杀计数增加
            if (unit != null)
            {
                unit.TotalKill++;
            }
            // A null unit casts to null, so the kill bonus applies only to Gemstone attackers.
            Gemstone gemstone = unit as Gemstone;
            if (gemstone != null)
            {
                gemstone.KillingIncreasesAttack();
            }
            this.deathDestruction ();
		}else{
            // A surviving target that is an Enemy calls MonsterAttackReductionRate after each hit.
            Enemy enemy = this as Enemy;
            if (enemy != null)
            {
                enemy.MonsterAttackReductionRate();
            }
        }

	}
    /// <summary>
    /// 死亡destruction()
    /// </summary>
    public virtual void deathDestruction() { }

    /// <summary>
    /// 物理伤害
    /// </summary>
    /// <param name="force">物理攻击
    /// </param>
    /// <param name="unit">有技能武器</param>
    public void physicsAttack(int force, Unit unit){
        // Same formula as magicAttack with Defense in place of MagicResistance; Defense 0 leaves
        // the force unchanged.
        int hurt = (int)((1 - ((float)Defense * 0.06 / (1 + Mathf.Abs(Defense) * 0.06))) * force);
        this.Life -= hurt;
        if (unit != null)
        {
            unit.TotalHurt += hurt;
        }
        if (this.life <= 0)
        {//击杀计数增加
            if (unit != null)
            {
                unit.TotalKill++;
            }
            Gemstone gemstone = unit as Gemstone;
            if (gemstone != null)
            {
                gemstone.KillingIncreasesAttack();
            }
            this.deathDestruction();

        }
        else
        {
            Enemy enemy = this as Enemy;
            if (enemy != null)
            {
                enemy.MonsterAttackReductionRate();
            }
        }
    }

    public void SetData(int ID)
        {
            var gemData = GameData.getSingleData<GemData>(ID);
        var userData = GlobalManager.getUserData();//用户数据
        this.ID = ID;
        // AttackForce and AttackForceBase start equal, both scaled by GetGemModelID(ID, 3).
        AttackForce = (int)(gemData.AttackForce * GlobalManager.GetGemModelID(ID, 3));
        AttackForceBase = (int)(gemData.AttackForce * GlobalManager.GetGemModelID(ID, 3));
        // Range is scaled by 0.02 and then by 1 + level/100, so level 10 adds 10 percent before
        // truncation to int; speed uses the same percent rule without the 0.02.
        AttackRange = (int)(gemData.AttackRange*0.02f*(1 + userData.AttackRangeLevel/100f));
        AttackSpeed = gemData.AttackSpeed*(1 + userData.AttackSpeedLevel/100f);
        AttackSpeedBase = AttackSpeed;
        NameAbbreviation = gemData.NameAbbreviation;
        this.Title = gemData.Title;
        this.Code = gemData.Code;
        this.GemCategoryDataID = gemData.GemCategoryDataID;
        this.level = gemData.level;
        this.levelUp = gemData.levelUp;
        int prise = gemData.levelGold;
        // A non-zero talent value lowers the cost by that fraction of itself, truncated; for
        // example, 0.03 takes about 30 off 1000.
        if (userData.talentsAdd[(int)TALENTS.Gem_Evolution_Cost_Save_3_percent] != 0)//提升烧矿速度
        {
            prise -= (int)(prise * userData.talentsAdd[(int)TALENTS.Gem_Evolution_Cost_Save_3_percent]);
        }
        this.levelGold = prise;
        this.desc = gemData.desc;
        this.AttackCategory = gemData.AttackCategory;
        this.GemAttackCategory = (GemAttackCategory)gemData.AttackCategory;
        this.AbilitysID = gemData.Abilitys;
        // The ability list is rebuilt: each ability is fetched by ID and bound to this unit as
        // ReleaseUnit.
        this.Abilitys = new List<Ability>();
        this.GemSeriesID = gemData.GemSeriesID;
        if (gemData.Abilitys != null) {
            foreach (var id in gemData.Abilitys)
            {
                Ability ability = Ability.getSingle(id);
                ability.ReleaseUnit = this;
                this.Abilitys.Add(ability);
            }
        }
        // Resets the combat multipliers and totals, so calling SetData again restarts the damage
        // and kill counts.
        this.CampCategory = CampCategory.Friend;
        this.Probability =0;
        this.Magnification = 1;//攻击倍率
        this.AttackCount =1;
        this.AttackCountBase =1;
        isDes = true;
        TotalHurt = 0;
        TotalKill = 0;
        bulletColor = gemData.BulletColour;
    }
    public void AllAbilitysSetData(int[] atilityIds)
    {
        // Replaces the abilities with no null check on atilityIds, so callers must pass an array.
        this.Abilitys = new List<Ability>();
        foreach (var id in atilityIds)
        {
            Ability ability = Ability.getSingle(id);
            ability.ReleaseUnit = this;
            this.Abilitys.Add(ability);
        }
    }
}
