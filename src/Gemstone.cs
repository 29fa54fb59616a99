/*
 * Runs a tower gem that finds enemies in range and hands its chosen targets to an AnimatorBullet.
 * Start wires ab with the controller, this gem, the bullet, the shot count and the launch point,
 * sizes the SphereCollider to AttackRange and applies global abilities. Each FixedUpdate, while
 * isAttackStopped is true, Attack waits out the 1 / AttackSpeed interval. It then rebuilds enemy
 * from gc.enemySet and fills ab.tatrgets with up to AttackCountBase enemies. The order follows
 * gemAttackMode through gemModes, which holds indexes into enemy. Each attack bonus method first
 * removes its previous bonus, so calling it again replaces the bonus rather than stacking it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 宝石脚本
/// </summary>
public class Gemstone : Unit
{
    public bool isEvolution;
    public int EvolutionID;
    public bool isUpgrade;
    public int upgradeID;
    public bool isSuperUpgrade;
    public int superUpgradeID;
    public bool isSynthesis;
    public bool isSupersynthesis;
    public CombineGem supersynthesis;
    /// <summary>
    /// 可以合成的集合
    /// </summary>
    [NonSerialized]
    public List<CombineGem> symthesisGrout = new List<CombineGem>();
    public int starClassID;

    #region 动画方面，播放动画，粒子效果的方法在这里                
    public Animator animator;

    #endregion


    #region 射击方面

    public GameObject BulletLaunchPoint;

    #endregion

    public enum GemStat
    {
        攻击, 休闲
    }

    [NonSerialized]
    public GemStat gemStat;

    [NonSerialized]
    public int upperLimitGoldCoin;

    #region 获得怪物离宝石的信息    

    [NonSerialized]
    public GemstoneController gc;
    public List<Enemy> enemy = new List<Enemy>();//防御塔攻击范围内的怪物集合
    #endregion
    public Bullet bullet;

    [NonSerialized]
    public bool isAttackStopped = true;

    #region 合成方面
    public GameObject effects;
    #endregion
    [NonSerialized]
    public Floor floor;
    public GameObject attackRangeDisplay;
    List<enemyAttribute> gemModes = new List<enemyAttribute>();
    [NonSerialized]
    public AudioSource audiosoucre;
    public AnimatorBullet ab;
    Vector3 EnemySceenPosition;
    [NonSerialized]
    public GemNameText gnt;
    public GemAttackMode gemAttackMode;
    // Start is called before the first frame update
    void Start()
    {
        audiosoucre = GetComponent<AudioSource>();

        if (effects != null)
        {
            if (!isSynthesis)
            {
                effects.gameObject.SetActive(false);
            }
            else
            {
                effects.gameObject.SetActive(true);
            }
        }
        this.LastAttackTime = Time.time;
        // The trigger collider's radius equals AttackRange, the same distance MonsterJudgment
        // checks.
        GetComponent<SphereCollider>().radius = this.AttackRange;
        attackRangeDisplay.gameObject.SetActive(false);
        gemStat = GemStat.休闲;
        ColorDisplay();
        ab.gc = gc;
        ab.attacker = this;
        ab.bullet = bullet;

        // ab receives AttackCount as it stands at Start. Attack later resets AttackCount from
        // AttackCountBase on each volley.
        ab.attackCount = AttackCount;
        ab.BulletLaunchPoint = BulletLaunchPoint.transform;

        RefreshSkills();
    }
    public void RefreshSkills() {
        gc.globleUnit.executeAbility(TriggerScene.全局主动触发, this);
    }
    public void ColorDisplay()
    {
        attackRangeDisplay.transform.localPosition = new Vector3(0f, 0.1f, 0f);
        // The range marker is scaled by AttackRange / 5 on x and z. A range of 10 gives 2.
        attackRangeDisplay.transform.localScale = new Vector3(AttackRange / 5, 0.1f, AttackRange / 5);
    }
    public void attackAudio()
    {
        // The attack sound plays only at time scale 1, not while the game is paused or sped up.
        if (Time.timeScale == 1)
        {
            AudioUtils.PlayAudio(audiosoucre, ClickMethod.onlyClickMethod.cuttingAudios[4]);
        }
    }
    //启用和关闭合成标记
    public void CompositeDisplay(bool b)
    {
        effects.gameObject.SetActive(b);
    }
    void FixedUpdate()
    {
        if (isAttackStopped)
        {
            Attack();
            LookMonster();
            buffUpdate();
        }
        else
        {
            gemStat = GemStat.休闲;
        }
        //播放休闲攻击动画                          
        GemStatAnim();
    }

    //ww攻击动画播放
    public void Attack()
    {
        //满足时间间隔时才能发射炮弹
        if ((Time.time - this.LastAttackTime) > (1.0f / AttackSpeed))
        {
            //寻找目标

            MonsterJudgment();
            if (enemy.Count > 0)
            {
                ab.tatrgets.Clear();
                AttackCount = AttackCountBase;
                // The chosen order applies only when no enemy in range shows an active sign.
                // Otherwise targets are taken in enemy list order.
                if (enemy.Count(a => a.sign.gameObject.activeInHierarchy) == 0)
                {
                    GemAttackMode(gemAttackMode);
                    for (int i = 0; i < gemModes.Count; i++)
                    {
                        // gemModes was rebuilt from this same enemy list just above, so each id is
                        // a valid index into it.
                        var target = enemy[gemModes[i].id];
                        if (target != null && AttackCount > 0)
                        {
                            ab.tatrgets.Add(target);
                            AttackCount--;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < enemy.Count; i++)
                    {
                        var target = enemy[i];
                        if (target != null && AttackCount > 0)
                        {
                            ab.tatrgets.Add(target);
                            AttackCount--;
                        }
                    }
                }







                gemStat = GemStat.攻击;
                GemAttackSpeedAnimator();
                GemStatAnim();
                // LastAttackTime moves only when a volley happened. A gem that found nothing fires
                // as soon as an enemy comes into range.
                LastAttackTime = Time.time;
            }
        }
    }

    //怪物判断集合
    public void MonsterJudgment()
    {
        // The list is rebuilt each call, so enemies that were freed, left range or were destroyed
        // drop out.
        enemy.Clear();
        for (int i = 0; i < gc.enemySet.Count; i++)
        {
            if (!gc.enemySet[i].isFree)
            {
                if (Vector3.Distance(gc.enemySet[i].transform.position, this.transform.position) < AttackRange)
                {
                    // AttackAll accepts every enemy. Otherwise the enemy's MoveCategory must share
                    // the gem's GemAttackCategory number.
                    if (GemAttackCategory == GemAttackCategory.AttackAll)
                    {
                        enemy.Add(gc.enemySet[i]);
                    }
                    else if (gc.enemySet[i].MoveCategory == (MoveCategory)((int)GemAttackCategory))
                    {
                        enemy.Add(gc.enemySet[i]);
                    }
                }
            }

        }
    }
    //面向怪物
    public void LookMonster()
    {
        if (target != null && !target.isFree)
        {
            this.animator.transform.LookAt(target.transform);

        }
    }

    /// <summary>
    /// 宝石状态的动画判断
    /// </summary>
    public void GemStatAnim()
    {
        switch (gemStat)
        {
            case GemStat.攻击:
                //播放攻击
                animator.SetBool("AttackBool", true);
                break;
            case GemStat.休闲:
                //播放休闲
                animator.SetBool("AttackBool", false);
                break;
        }
    }
    /// <summary>
    /// 控制宝石攻速动画
    /// </summary>
    public void GemAttackSpeedAnimator()
    {
        //加速
        animator.speed = (float)AttackSpeed;
    }
    /// <summary>
    /// 击杀怪物总数增加攻击力
    /// </summary>
    public void KillingIncreasesAttack()
    {
        // Every 10 kills adds 10% of AttackForceBase, up to 9 tiers. A base of 50 with 37 kills
        // gives tier 3 and a bonus of 15.
        AttackForce -= AttackForeAddKill;
        int killTier = TotalKill / 10;
        if (killTier > 9)
            killTier = 9;
        float killBonus = AttackForceBase * killTier * 0.1f;

        AttackForeAddKill = (int)killBonus;
        AttackForce += AttackForeAddKill;
    }
    /// <summary>
    /// 将一个世界坐标转换为屏幕坐标
    /// </summary>
    /// <param name="point">世界坐标对象的位置</param>
    public Vector3 WorldToUI(Vector3 point)
    {
        EnemySceenPosition = Camera.main.WorldToScreenPoint(point);
        return EnemySceenPosition;
    }
    /// <summary>
    /// 闯免增加攻击
    /// </summary>
    public void SeriesInceaseAttack()
    {
        AttackForce -= AttackForeAddSeries;
        float seriesBonus = 0;
        // A base of 100 with GemAllAddition 0.1 and a series addition of 0.05 gives a bonus of 15.
        seriesBonus += AttackForceBase * GlobalManager.GemAllAddition;
        seriesBonus += AttackForceBase * GlobalManager.GemSeriesAddition[GemSeriesID];
        AttackForeAddSeries = (int)seriesBonus;
        AttackForce += AttackForeAddSeries;
    }
    /// <summary>
    /// 参悟增加攻击
    /// </summary>
    public void SceneInceaseAttack()
    {
        var userData = GlobalManager.getUserData();
        // The old bonus is removed from both AttackForce and AttackForceBase, so the new one is
        // computed from the unboosted base. Because the bonus is added back into AttackForceBase,
        // bonuses later computed from the base include it.
        AttackForce -= AttackForeAddScen;
        AttackForceBase -= AttackForeAddScen;
        // For example, a base of 100 with talentsAdd[1] 0.1 and AttackPowerLevel 20 gives 30,
        // before any talentGem additions.
        float talentBonus = (AttackForceBase * (userData.talentsAdd[1] + userData.AttackPowerLevel / 100f));


        foreach (var ag in gc.talentGem)
        {
            if (ag.ID == ID)
                talentBonus += ag.AttackAdd;
            else if (starClassID != 0 && ag.ID == GlobalManager.GetGemModelID(this.ID, 2)) 
                talentBonus += ag.AttackAdd;
        }
        AttackForeAddScen = (int)talentBonus;
        AttackForce += AttackForeAddScen;
        AttackForceBase += AttackForeAddScen;
    }

    private void GemAttackMode(GemAttackMode gemAttackMode)
    {
        // Default keeps list order. Front means Step descending and last means Step ascending.
        // Lowest health means Life ascending and highest health means Life descending.
        switch (gemAttackMode)
        {
            case global::GemAttackMode.默认:
                MonsterOrderModification(0, 0);
                break;
            case global::GemAttackMode.攻击最前:
                MonsterOrderModification(1, 1);
                break;
            case global::GemAttackMode.攻击最后:
                MonsterOrderModification(1, 2);
                break;
            case global::GemAttackMode.攻击血量最小:
                MonsterOrderModification(2, 2);
                break;
            case global::GemAttackMode.攻击血量最大:
                MonsterOrderModification(2, 1);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// sortKey picks the sort key: 0 is none, 1 is Step (route progress) and 2 is Life. sortOrder picks the
    /// order: 1 is descending and 2 is ascending. So "front" means highest Step first, and "lowest
    /// health" means smallest Life first.
    /// </summary>
    private void MonsterOrderModification(int sortKey, int sortOrder)
    {
        // There is one entry per enemy, with id set to its list index. A null enemy gets attribute
        // 0, so it sorts as the smallest value.
        gemModes.Clear();
        for (int i = 0; i < enemy.Count; i++)
        {
            switch (sortKey)
            {
                case 0:
                default:
                    enemyAttribute entry = new enemyAttribute();
                    entry.attribute = 0;
                    entry.id = i;
                    gemModes.Add(entry);
                    break;
                case 1:
                    enemyAttribute stepEntry = new enemyAttribute();
                    if (enemy[i] != null)
                        stepEntry.attribute = enemy[i].Step;
                    else
                        stepEntry.attribute = 0;
                    stepEntry.id = i;
                    gemModes.Add(stepEntry);
                    break;
                case 2:
                    enemyAttribute lifeEntry = new enemyAttribute();
                    if (enemy[i] != null)
                        lifeEntry.attribute = enemy[i].Life;
                    else
                        lifeEntry.attribute = 0;
                    lifeEntry.id = i;
                    gemModes.Add(lifeEntry);
                    break;
            }
        }

        switch (sortOrder)
        {
            case 0:
                break;
            case 1:
                // Descending: Steps [2, 5, 3] give ids [1, 2, 0]. List.Sort is unstable, so ties
                // may swap.
                gemModes.Sort((left, right) =>
                {
                    if (left.attribute < right.attribute)
                        return 1;
                    else if (left.attribute > right.attribute)
                        return -1;
                    else
                        return 0;
                }
                );
                break;
            case 2:
                // Ascending: Lives [30, 10, 20] give ids [1, 2, 0].
                gemModes.Sort((left, right) =>
                {
                    if (left.attribute > right.attribute)
                        return 1;
                    else if (left.attribute < right.attribute)
                        return -1;
                    else
                        return 0;
                }
                );
                break;
            default:
                break;
        }
    }
}

/// <summary>
/// Pairs a sort value (a Step or a Life, stored as long) with the enemy's index in Gemstone.enemy.
/// </summary>
public class enemyAttribute
{
    public long attribute;
    public int id;
}
//要合成宝石的ID
public class CombineGem
{
    /// <summary>
    /// 合成宝石ID
    /// </summary>
    public int CombineGemID { get; set; }
    /// <summary>
    /// 可合成宝石
    /// </summary>
    public List<Gemstone> CombineNeedGems = new List<Gemstone>();
}
