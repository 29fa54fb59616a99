/*
 * A projectile that travels from a gem to its target and deals that gem's damage on arrival. It
 * needs `injure`, `attackPoint` and `target` set before its first frame. Start rolls the critical
 * hit and tints the particle effect. Update moves it toward `attackPoint` until it is within 0.2
 * units. On arrival it deals damage, either through `target.physicsAttack` when `injure.isDes` is
 * set or by subtracting from `Life` directly with kill bookkeeping, then fires the gem's on-hit
 * abilities and destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bullet : Unit {
    [System.NonSerialized]
    public float speed = 15;
    [System.NonSerialized]public Gemstone injure;
    [System.NonSerialized]public Transform attackPoint;
    [System.NonSerialized]
    public int hurt;
    [System.NonSerialized]public GemstoneController gc;
    /// <summary>
    /// Set only in Start; when true, the damage number is shown in red on impact, provided the
    /// target still has life.
    /// </summary>
    private bool isCritical;
    public GameObject effects;
    //子弹颜色
    [System.NonSerialized]
    public Color nowColor;
    private float time;
    // Use this for initialization
    void Start()
    {
        isCritical = false;
        ColorConversion();
        // Crit roll: critRoll is 1..100, so Probability 0.25 crits when critRoll is 1..25, 25 of 100 rolls;
        // the rolled damage is fixed before the flight starts.
        int critRoll = UnityEngine.Random.Range(1, 101);
        if (injure.Probability * 100 >= critRoll)
        {
            isCritical = true;
            hurt = (int)(hurt * injure.Magnification);
        }
    }
    //颜色转换
    public void ColorConversion()
    {
        // An empty `bulletColor` becomes white before it is parsed into `nowColor` and applied as
        // the particles' start colour.
        if (string.IsNullOrEmpty(bulletColor))
        {
            bulletColor = "#FFFFFF";
        }
        var main = effects.GetComponent<ParticleSystem>().main;
        ColorUtility.TryParseHtmlString(bulletColor,out nowColor);
        main.startColor = nowColor;
    }
    // Update is called once per frame
    void Update()
    {
        time += Time.deltaTime;
        if (injure != null&&target!=null)
        {
            transform.position = Vector3.MoveTowards(transform.position, attackPoint.position, speed*Time.deltaTime);
            // With speed 15 and a frame step of about 1/60 s, each step is 0.25; MoveTowards stops
            // exactly on the point once it is within one step, so this check passes on that frame.
            if (Vector3.Distance(transform.position, attackPoint.position) < 0.2f)
            {
                if (isCritical &&target.Life>0L)
                {
                    // The number is anchored at the gem's object, not at the target.
                    injure.gc.ProjectileDisplay(hurt.ToString(), new Color(1f, 0, 0), injure.gameObject, Vector3.zero);
                }
                if (injure.isDes)
                {
                    if(target.Life>0)
                        target.physicsAttack(hurt, injure);
                }
                else
                {
                    // The full `hurt` is added to `TotalHurt` even when it exceeds the target's
                    // remaining `Life`.
                    injure.GetComponent<Unit>().TotalHurt += hurt;
                    target.Life -= hurt;
                    if (target.Life <= 0L)
                    {
                        injure.TotalKill++;
                        injure.KillingIncreasesAttack();
                        // The target leaves `injure.enemy` before `deathDestruction` is called on
                        // it.
                        injure.enemy.Remove(target);
                        target.deathDestruction();
                    }
                }
                // This trigger runs on every arrival, kill or not, and receives the target even
                // when its `Life` is now zero or below.
                injure.executeAbility(TriggerScene.子弹击中触发, target);
                GameObject.Destroy(this.gameObject);
            }
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
        // Lifetime cap of 2 seconds; a missing target was already handled by the branch above.
        if (time > 2f||target==null||target.isFree)
        {
           GameObject.Destroy(this.gameObject);
        }
    }
}
