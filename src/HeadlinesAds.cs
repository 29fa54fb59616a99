/*
 * Runs the rewarded-ad flow for two timed bonuses, attack and luck, along with their on-screen
 * countdowns. OpenPanel picks the bonus and sets adsFinished to SkillReward. PlayerAds shows or
 * loads an ad on non-Windows platforms. AwardDistribution runs the callback, disposes of the ad
 * and schedules CacheAds to load the next one. SkillReward starts a bonus by running the matching
 * global ability and stamping its start time on GemstoneController, and Update counts each bonus
 * down from that stamp until it expires. Awake sets the static headlinesAds, which is how other
 * classes reach this component.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;
public class HeadlinesAds : MonoBehaviour
{
    public static HeadlinesAds headlinesAds;
    [NonSerialized]
    public Action adsFinished;

    /// <summary>
    /// Seconds elapsed since each bonus began, recomputed every frame in Update.
    /// </summary>
    private double attackRecordTime;
    private double luckRecordTime;
    public Example example;
    [NonSerialized]
    public bool isAds=false;
    public AdvertisingAllSkillsPanel advertisingAllSkillsPanel;
    [NonSerialized]
    public AdvertisingBonusCategory advertisingBonusCategory;

    public UnityEngine.UI.Text attackAdsTime;
    public UnityEngine.UI.Image attackAdsTimeIcon;
    [NonSerialized]
    public bool isAttackAds;

    public UnityEngine.UI.Text luckAdsTime;
    public UnityEngine.UI.Image luckAdsTimeIcon;
    [NonSerialized]
    public bool isLuckAds;
    public LiftingPanel liftingPanel;
    /// <summary>
    /// Remaining seconds of whichever countdown is being formatted. Both countdowns share this
    /// field.
    /// </summary>
    private double timeDisplay;
    private void Awake()
    {
        headlinesAds = this;
        attackAdsTimeIcon.gameObject.SetActive(false);
        luckAdsTimeIcon.gameObject.SetActive(false);
    }
    /// <summary>
    /// 开启面板
    /// </summary>
    /// <param name="id"></param>
    public void OpenPanel(int id)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Only ids 1 and 2 open the panel; any other value does nothing.
        switch (id)
        {
            case 1:
                {
                    advertisingBonusCategory = AdvertisingBonusCategory.提升攻击;
                    advertisingAllSkillsPanel.text.text = GameData.getText("455");
                    adsFinished = SkillReward;
                    advertisingAllSkillsPanel.gameObject.SetActive(true);
                }
                break;
            case 2:
                {
                    advertisingBonusCategory = AdvertisingBonusCategory.提升运气;
                    advertisingAllSkillsPanel.text.text = GameData.getText("456");
                    adsFinished = SkillReward;
                    advertisingAllSkillsPanel.gameObject.SetActive(true);
                }
                break;
        }
    }
    /// <summary>
    /// 播放广告
    /// </summary>
    public void PlayerAds()
    {
        // Skipped on Windows editor and player builds. isAds decides between showing a ready ad
        // and loading one.
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            if (headlinesAds.isAds)
            {
                example.ShowExpressRewardAd();
            }
            else
            {
                example.LoadExpressRewardAd();
            }
        }
        
    }

    private void Update()
    {
        if (isAttackAds)
        {
            attackRecordTime = (DateTime.Now- GemstoneController.gc.allAttackFaceTime).TotalSeconds;
            timeDisplay = Consts.ADVERTISEMENT_BUFF_TIME - attackRecordTime;
            // Formats the remaining time as mm:ss, so 125.7 seconds gives 02:05.
            attackAdsTime.text = Math.Truncate((timeDisplay) / 60).ToString("f0").PadLeft(2, '0') + ":" + Math.Truncate((timeDisplay) % 60).ToString("f0").PadLeft(2, '0');
            // When the remaining time reaches zero, the attack bonus is switched off.
            // AllAttackAuraAddition also checks isAttackAds before adding attack.
            if ((Consts.ADVERTISEMENT_BUFF_TIME - attackRecordTime) <= 0)
            {
                attackAdsTimeIcon.gameObject.SetActive(false);
                isAttackAds = false;
                attackRecordTime = 0;
            }
        }
        if (isLuckAds)
        {
            luckRecordTime = (DateTime.Now - GemstoneController.gc.allLuckTime).TotalSeconds;
            timeDisplay = Consts.ADVERTISEMENT_BUFF_TIME - luckRecordTime;
            luckAdsTime.text = Math.Truncate((timeDisplay) / 60).ToString("f0").PadLeft(2, '0') + ":" + Math.Truncate((timeDisplay) % 60).ToString("f0").PadLeft(2, '0');
            if ((Consts.ADVERTISEMENT_BUFF_TIME - luckRecordTime) <= 0)
            {
                luckAdsTimeIcon.gameObject.SetActive(false);
                isLuckAds = false;
                luckRecordTime = 0;
                // When the luck bonus expires, allLuckBonus on the controller is also zeroed, and
                // the lifting panel is refreshed if it is open.
                if (GemstoneController.gc!=null) { GemstoneController.gc.allLuckBonus = 0; }
                if (liftingPanel != null && liftingPanel.gameObject.activeInHierarchy)
                {
                    liftingPanel.RefreshData();
                }
            }
        }
    }
    /// <summary>
    /// 游戏时相关广告数据清空
    /// </summary>
    public void GameADStatusZero()
    {
        attackAdsTimeIcon.gameObject.SetActive(false);
        isAttackAds = false;
        attackRecordTime =0;
        luckAdsTimeIcon.gameObject.SetActive(false);
        isLuckAds = false;
        luckRecordTime =0;
        // Besides clearing both flags, this clears every buff on the global unit, including the
        // attack and luck buffs that the reward abilities attached there.
        if (GemstoneController.gc != null) { GemstoneController.gc.allLuckBonus = 0; GemstoneController.gc.globleUnit.Buffs.Clear() ; }
        if (liftingPanel != null && liftingPanel.gameObject.activeInHierarchy)
        {
            liftingPanel.RefreshData();
        }
    }

    /// <summary>
    /// 广告播放完毕时
    /// </summary>
    public void AwardDistribution()
    {
        // adsFinished must already be set, normally by OpenPanel. If it is null, this call throws
        // before the ad is disposed of.
        adsFinished();
        example.DisposeAds();
        // Invoke finds CacheAds by its name, so renaming that method stops the reload without a
        // compile error.
        Invoke("CacheAds",2);
    }

    /// <summary>
    /// 技能奖励
    /// </summary>
    void SkillReward() {
        // The ability is found by an ID equal to the enum's integer value, so each
        // AdvertisingBonusCategory value must match an ability ID held by the global unit. If none
        // matches, no bonus starts.
        Ability ability=GemstoneController.gc.globleUnit.Abilitys.Find(a=>a.ID== (int)advertisingBonusCategory);
        if (ability!=null)
        {
            ability.Executive();
            switch (advertisingBonusCategory)
            {
                case AdvertisingBonusCategory.提升攻击:
                    // Update and AllAttackAuraAddition measure elapsed time from the start time
                    // stamped here.
                    GemstoneController.gc.allAttackFaceTime = DateTime.Now;
                    isAttackAds = true;
                    attackRecordTime = Consts.ADVERTISEMENT_BUFF_TIME;
                    attackAdsTimeIcon.gameObject.SetActive(true);
                    GemstoneController.gc.uic.DisplayTips(GameData.getText("466"));
                    break;
                case AdvertisingBonusCategory.提升运气:
                    GemstoneController.gc.allLuckTime = DateTime.Now;
                    isLuckAds = true;
                    luckRecordTime = Consts.ADVERTISEMENT_BUFF_TIME;
                    luckAdsTimeIcon.gameObject.SetActive(true);
                    GemstoneController.gc.uic.DisplayTips(GameData.getText("466"));
                    break;
            }
        }
    }

    /// <summary>
    /// 广告提示的显示
    /// </summary>
    public void display() {
        example.DisposeAds();
    }
    /// <summary>
    /// 缓存广告
    /// </summary>
    public void CacheAds() {
        if (Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            example.LoadExpressRewardAd();
        }
    }
}
