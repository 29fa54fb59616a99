/*
 * Runs one enemy unit that walks toward a target transform tf, draws a screen-space health slider
 * and spins an optional sign above itself. FixedUpdate picks tf from gc's turning points and
 * route, and BriefMove moves the enemy toward it and raises isArrive and Step. Reaching the final
 * point subtracts AttackForce through BaseVolumeDisplay. Dying instead pays out gold in
 * deathDestruction. Either exit removes the enemy from gc.enemySet, refreshes the remaining-count
 * display and destroys the slider and the enemy. Attack reductions from talents and lost health
 * are kept separately and recombined into AttackForce.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Enemy : Unit
{

    public int enemyNameID;

    [NonSerialized]
    public int gold;

    public List<Floor> route;
    [NonSerialized]
    public GemstoneController gc;

    [NonSerialized]
    public float hpp;


    public Transform enemyPoint;

    [NonSerialized]
    public Slider hp;
    public Animator anim;

    public GameObject attackpoint;
    public GameObject enemymodel;

    [NonSerialized]
    public Sign sign;

    Transform tf;
    bool isArrive;
    bool isEnd;
    [NonSerialized]
    public int Step;
    AudioSource asor;
    Vector3 pos;
    void Start()
    {
        asor = GetComponent<AudioSource>();

        pos = enemyPoint.position;

        pauseTips = GameData.getText("360");
    }
    public void SignDisplay()
    {
        if (sign != null)
        {
            sign.transform.Rotate(Vector3.up * 1.3f);
            sign.transform.localPosition = this.transform.position + Vector3.up * 2;
        }
    }

    public void SlowDown(float f)
    {
        anim.speed = f;
    }
    void FixedUpdate()
    {
        // hpp copies Life every step, before any buff or movement changes.
        hpp = Life;
        if (Life > 0)
        {
            buffUpdate();
        }
        if (IsWalk)
        {
            BriefMove();
            //起点
            if (Life > 0 && gc != null && Step == 0)
            {
                // While Step is 0 the target is gc.turningPointSet[0]. Arriving there makes Step
                // 1, so the route is first indexed at 1 and route[0] is never a target.
                tf = gc.turningPointSet[Step].transform;
            }
            // BriefMove has already raised Step on arrival, so route[Step] is the next node. For a
            // 3-node route: turning point 0 is reached (Step 1), then route[1] (Step 2), then
            // route[2] (Step 3 == Count), which sets isEnd.
            if (Life > 0 && gc != null && isArrive && !isEnd)
            {
                if (Step < route.Count)
                    tf = route[Step].transform;
                isArrive = false;
                // Arriving at the last route node marks the end. After it, the monster heads to
                // turningPointSet[9], and arriving there applies the penalty in BriefMove.
                if (Step == route.Count)
                {
                    //暂停
                    if (GlobalManager.seathPause == 1)
                    {
                        // With seathPause at 1, the game stops and shows the localized pause tip
                        // as soon as an enemy finishes its route.
                        gc.uic.GameStop(false);
                        gc.uic.DisplayTips(pauseTips);
                    }
                    isEnd = true;
                }
            }
            if (Life > 0 && gc != null && isEnd)
            {
                // BriefMove runs before this block and checks isArrive && isEnd itself. Clearing
                // isArrive here therefore does not block the end penalty.
                isArrive = false;
                tf = gc.turningPointSet[9].transform;

            }
        }
        SignDisplay();
    }
    public void BriefMove()
    {
        if (tf != null)
        {
            // Each physics step moves at most fixedDeltaTime * (MoveSpeed / 50) world units toward
            // tf.
            transform.position = Vector3.MoveTowards(transform.position, tf.position, Time.fixedDeltaTime * (MoveSpeed / 50));
            transform.LookAt(tf);
            // Arrival counts within 0.1 units. This sets isArrive and advances Step, and
            // FixedUpdate reads both on its next pass.
            if (Vector3.Distance(transform.position, tf.position) <= 0.1f)
            {
                isArrive = true;
                Step++;
            }
            if (isArrive && isEnd)
            {
                gc.uic.enemf.MonsterNumber();
                gc.uic.BaseVolumeDisplay(-AttackForce);

                if (sign != null)
                {
                    sign.gameObject.SetActive(false);
                }
                gc.enemySet.Remove(this);
                // The shown count is the enemies still in gc.enemySet plus gc.enmNumber, shown
                // against gc.enmNumberRecord.
                gc.uic.enemf.EnemyNumberDisplay(gc.enemySet.Count + gc.enmNumber, gc.enmNumberRecord);
                Destroy(hp.gameObject);
                Destroy(gameObject);
                // Destroy is deferred to the end of the frame, so this flag is still set on the
                // live object.
                IsWalk = false;
            }
        }
    }
    public override void deathDestruction()
    {
        // The Contains check ties the reward to membership in enemySet. Removal happens below, so
        // a second call pays nothing.
        if (gc != null && Life <= 0 && gc.enemySet.Contains(this))
        {
            AudioUtils.PlayAudio(ClickMethod.onlyClickMethod.dieSource, ClickMethod.onlyClickMethod.cuttingAudios[7]);
            gc.uic.enemf.MonsterNumber();
            var userData = GlobalManager.getUserData();
            // Gold is scaled by talentsAdd[3] and truncated. For example, gold 10 with a bonus of
            // 0.5 gives 15.
            gc.uic.GoldCoinDisPlay((int)(gold * (1 + userData.talentsAdd[3])));
            gc.ProjectileDisplayGold("+" + (int)(gold * (1 + userData.talentsAdd[3])), new Color32(200, 176, 0, 255), null, transform.position);
            gc.enemySet.Remove(this);
            if (sign != null)
            {
                sign.gameObject.SetActive(false);
            }
            gc.uic.enemf.EnemyNumberDisplay(gc.enemySet.Count + gc.enmNumber, gc.enmNumberRecord);
            Destroy(hp.gameObject);
            Destroy(gameObject);
        }
    }
    Vector3 EnemySceenPosition;
    Vector3 currentLocation;
    private void LateUpdate()
    {
        // The slider appears only after the enemy has taken damage (Life differs from LifeBase)
        // and while it is not freed.
        if (!hp.gameObject.activeInHierarchy && Life != LifeBase && !isFree)
        {
            hp.gameObject.SetActive(true);
        }
        if (hp)
        {
            pos = enemyPoint.position;
            hp.transform.position = WorldToUI(pos);
            if (!UnitIsBoss)
            {
                // Slider size is inversely tied to gc.cm.size. At size 10 a normal enemy gets
                // (1.1, 2, 0) and a boss gets double that.
                hp.transform.localScale = new Vector3(1.1f, 2) * (1f / gc.cm.size) * 10;
            }
            else
            {
                hp.transform.localScale = new Vector3(1.1f, 2) * (1f / gc.cm.size) * 20;

            }

            // The fill is the remaining life fraction. For example, 30 of 120 gives 0.25.
            hp.value = (float)Life / LifeBase;
        }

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
    public void SceneInceaseAttack()
    {
        var userData = GlobalManager.getUserData();
        if (userData.talentsAdd[20] != 0)
        {
            // The talent reduction is AttackForceBase * talentsAdd[20], truncated. A base of 100
            // with 0.2 gives 20, so AttackForce becomes 80 minus AttackForeAddEnm.
            AttackForeAddScen = (int)(AttackForceBase * userData.talentsAdd[20]);
        }
        else
        {
            AttackForeAddScen = 0;
        }
        AttackForce = AttackForceBase - AttackForeAddScen - AttackForeAddEnm;
    }
    string pauseTips="";

    /// <summary>
    /// Freeing parks the enemy at (-1000, 0, -1000), which is presumably far outside the range
    /// checks in Gemstone.MonsterJudgment, and hides its slider. Unfreeing puts it back where it
    /// was and shows a localized floating text.
    /// </summary>
    public void FreeEnemy(bool isFree)
    {
        if (isFree)
        {
            hp.gameObject.SetActive(false);
            currentLocation = transform.position;
            transform.position = new Vector3(-1000, 0, -1000);
        }
        else
        {
            transform.position = currentLocation;
            gc.ProjectileDisplay(GameData.getText("382"), new Color32(200, 176, 0, 255), null, transform.position);
            if (!hp.gameObject.activeInHierarchy && Life != LifeBase)
            {
                hp.gameObject.SetActive(true);
            }
        }
    }
    float hpRate;
    /// <summary>
    /// The reduction rises only when the lost-health fraction reaches the stored hpRate. For
    /// LifeBase 100, Life 50 and AttackForeAddScen 20: hpr is 0.5, hpRate becomes 0.4,
    /// AttackForeAddEnm = 80 * 0.4 = 32 and AttackForce = 48.
    /// </summary>
    public void MonsterAttackReductionRate()
    {
        var hpr = 1 - (float)Life / LifeBase;
        if (Life > 0 && hpr >= hpRate)
        {
            hpRate = hpr * 0.8f;
            AttackForeAddEnm = (int)((AttackForceBase - AttackForeAddScen) * hpRate);
            AttackForce = AttackForceBase - AttackForeAddScen - AttackForeAddEnm;
        }
    }
}
