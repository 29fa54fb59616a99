/*
 * Turns a gem's attack animation into shots. The animator-driven methods read the shared tatrgets
 * list, aim the attacking Gemstone and spawn one Bullet for each live enemy from
 * BulletLaunchPoint. DefineGoals aims only while the attacker is stopped. BulletLaunch fires, then
 * returns the attacker to the idle state with no target.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorBullet : MonoBehaviour
{
    /// <summary>
    /// 操作方
    /// </summary>
    [NonSerialized]
    public Gemstone attacker;

    /// <summary>
    /// 子弹
    /// </summary>
    [NonSerialized]
    public Bullet bullet; 

    /// <summary>
    /// 子弹发射点
    /// </summary>
    [NonSerialized]
    public Transform BulletLaunchPoint;

    /// <summary>
    /// 攻速
    /// </summary>
    [NonSerialized]
    public int attackCount;

    //获取宝石
    [NonSerialized]
    public GemstoneController gc; 

    /// <summary>
    /// Enemies this attacker shoots at. Both methods skip null entries, so destroyed enemies left
    /// in the list cause no aiming and no shot.
    /// </summary>
    public List<Enemy> tatrgets = new List<Enemy>();

  

    // Start is called before the first frame update
    void Start()
    {
    }

    #region 动画状态机执行方法
    /// <summary>
    /// 动画状态机判断是否攻击
    /// </summary>
    public void DefineGoals()
    {
        if (attacker != null && attacker.isAttackStopped)
        {
            // Each non-null enemy becomes the target in turn and LookMonster is called for it, so
            // with several enemies the target left set is the last live one.
            foreach (Enemy enem in tatrgets)
            {
                if (enem != null)
                {
                    attacker.target = enem;
                    attacker.LookMonster();
                }
            }
        }
    }

    /// <summary>
    /// 动画执行到该攻击目标时候投射一个子弹发射物
    /// </summary>
    public void BulletLaunch()
    {
        if (attacker != null)
        {
            attacker.attackAudio();
            foreach (Enemy enem in tatrgets)
            {
                if (enem != null)
                {
                    //发射子弹
                    Bullet bullets = Instantiate(bullet);
                    // Each bullet copies the controller, the attacker's damage and colour, and the
                    // enemy's attack point at launch time.
                    bullets.gc = gc;
                    bullets.transform.position = BulletLaunchPoint.transform.position;

                    bullets.injure = attacker;
                    bullets.target = enem;
                    //特效攻击点
                    bullets.attackPoint = enem.attackpoint.transform;
                    bullets.hurt = attacker.AttackForce;

                    bullets.bulletColor = attacker.bulletColor;
                }
            }
            //取消攻击锁定
            attacker.gemStat = Gemstone.GemStat.休闲;
            // Clearing the target and calling LookMonster again ends the lock even when no bullet
            // was fired.
            attacker.target = null;
            attacker.LookMonster();
        }
    }
    #endregion

    // Update is called once per frame
    void Update()
    {
    
    }
}
