/********************************************************
 *描述: 面板-永久提升-业务逻辑
 ********************************************************/
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Lets the player spend diamonds to raise three lasting stats: attack power, attack speed and
/// attack range. OpenPanel reads each stat's level and upper limit from the user data given by
/// GlobalManager. It sets each slider to level divided by upper and each description to the level
/// as a percent, and it caches each price as (level + 1) * 100. Each upgrade handler fetches the
/// user data again and checks umc's diamond count against the cached price. If the player can pay,
/// it deducts the price, raises the level, writes the level back and refreshes the same widgets;
/// otherwise it shows a tip. The handlers use the cached levels and prices, so OpenPanel has to run
/// before any of them.
/// </summary>
public class PermanentLifting : MonoBehaviour
{
    /// <summary>
    /// Backdrop image that is shown and hidden together with this panel.
    /// </summary>
    public Image maskPanel;
    /// <summary>
    /// 攻击力滑动条
    /// </summary>
    public Slider attack;
    /// <summary>
    /// 攻速滑动条
    /// </summary>
    public Slider attsped;
    /// <summary>
    /// 攻击范围滑动条
    /// </summary>
    public Slider attrang;

    /// <summary>
    /// 攻击力简介
    /// </summary>
    public Text attackPowerIntroduce;
    /// <summary>
    /// 攻击速度简介
    /// </summary>
    public Text attackSpeedIntroduce;
    /// <summary>
    /// 攻击范围简介
    /// </summary>
    public Text attackRangeIntroduce;

    /// <summary>
    /// 攻击力升级需要的钻石
    /// </summary>
    public Text attackPowerGold;
    /// <summary>
    /// 攻击力升级需要的钻石-数量
    /// </summary>
    [NonSerialized]
    public int attackPowerGoldNumber;
    /// <summary>
    /// 攻击速度升级需要的钻石
    /// </summary>
    public Text attackSpeedGold;
    /// <summary>
    /// 攻击速度升级需要的钻石-数量
    /// </summary>
    [NonSerialized]
    public int attackSpeedGoldNumber;
    /// <summary>
    /// 攻击范围升级需要的钻石
    /// </summary>
    public Text attackRangeGold;
    /// <summary>
    /// 攻击范围升级需要的钻石-数量
    /// </summary>
    [NonSerialized]
    public int attackRangeGoldNumber;
    /// <summary>
    /// 界面-主逻辑
    /// </summary>
    public UIMainController umc;
    /// <summary>
    /// 攻击力等级
    /// </summary>
    [NonSerialized]
    public int attackPowerLevel;
    /// <summary>
    /// 攻击速度等级
    /// </summary>
    [NonSerialized]
    public int attackSpeedLevel;
    /// <summary>
    /// 攻击范围等级
    /// </summary>
    [NonSerialized]
    public int attackRangeLevel;
    /// <summary>
    /// 钻石数目
    /// </summary>
    public Text diamondQuantity;

    /// <summary>
    /// 永久提升 面板 打开
    /// </summary>
    public void OpenPanel()
    {
        // Index 5 of the shared click audio list; every handler in this class plays this same
        // clip.
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
        maskPanel.gameObject.SetActive(true);
        // The label shows umc's diamond count, and the upgrade handlers compare prices against
        // that same count.
        diamondQuantity.text = umc.diamondsNumber.ToString();
        UserData userData = GlobalManager.getUserData();
        //攻击力升级
        if (userData != null)
        {
            // Levels are cached in fields here, and the upgrade handlers increment these cached
            // values rather than rereading them.
            attackPowerLevel = userData.AttackPowerLevel;
            // Reading the upper limit into a float makes the division below floating-point: level
            // 3 with upper 10 gives 0.3 instead of integer 0.
            float attackPowerLevelUpper = userData.AttackPowerLevelUpper;
            UpgradeDisplay(attack, attackPowerLevel / attackPowerLevelUpper);
            // The level is shown as a percent wrapped in a green rich-text color tag and inserted
            // into localized text "129".
            attackPowerIntroduce.text = string.Format(GameData.getText("129"), "<color=#00ff00>" + attackPowerLevel + "%</color>");
            // The price grows linearly: at level 0 the next upgrade costs 100, and at level 4 it
            // costs 500.
            attackPowerGoldNumber = (attackPowerLevel + 1) * 100;
            attackPowerGold.text = attackPowerGoldNumber.ToString();
            //攻击速度升级
            attackSpeedLevel = userData.AttackSpeedLevel;
            float attackSpeedLevelUpper = userData.AttackSpeedLevelUpper;
            UpgradeDisplay(attsped, attackSpeedLevel / attackSpeedLevelUpper);
            attackSpeedIntroduce.text = string.Format(GameData.getText("131"), "<color=#00ff00>" + attackSpeedLevel + "%</color>");
            attackSpeedGoldNumber = (attackSpeedLevel + 1) * 100;
            attackSpeedGold.text = attackSpeedGoldNumber.ToString();
            //攻击范围升级
            attackRangeLevel = userData.AttackRangeLevel;
            float attackRangeLevelUpper = userData.AttackRangeLevelUpper;
            UpgradeDisplay(attrang, attackRangeLevel / attackRangeLevelUpper);
            attackRangeIntroduce.text = string.Format(GameData.getText("133"), "<color=#00ff00>" + attackRangeLevel + "%</color>");
            attackRangeGoldNumber = (attackRangeLevel + 1) * 100;
            attackRangeGold.text = attackRangeGoldNumber.ToString();
        }
        // This call sits outside the null check, so it runs on every open.
        GlobalManager.saveUserData(userData);

    }

    /// <summary>
    /// 永久提升 面板 关闭
    /// </summary>
    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Cached levels and prices stay in place after closing; the next OpenPanel recomputes
        // them.
        this.gameObject.SetActive(false);
        maskPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 升级滑动条
    /// </summary>
    /// <param name="displayImage">滑动条</param>
    /// <param name="displayCount">滑动条数值</param>
    public void UpgradeDisplay(Slider displayImage, float displayCount)
    {
        // Callers pass level divided by upper limit, and Unity's Slider clamps the value to its
        // own min and max.
        displayImage.value = displayCount;
    }

    /// <summary>
    /// 攻击力升级
    /// </summary>
    public void AttackPower()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // Spending the exact balance is allowed: with 100 diamonds at level 0, the purchase
        // succeeds and leaves 0.
        if (umc.diamondsNumber >= attackPowerGoldNumber && userData != null)
        {
            // The deduction happens on umc's count first, and the remaining balance is what gets
            // passed to DiamondsConsumption.
            umc.diamondsNumber = umc.diamondsNumber - attackPowerGoldNumber;
            if (userData != null)
            {
                userData.DiamondsConsumption(umc.diamondsNumber);
            }
            // The cached level is raised and then copied to user data, so both hold the same
            // value.
            attackPowerLevel = attackPowerLevel + 1;
            if (userData != null)
            {
                userData.AttackPowerLevel = attackPowerLevel;
            }
            UpgradeDisplay(attack, attackPowerLevel / (float)userData.AttackPowerLevelUpper);
            attackPowerIntroduce.text = string.Format(GameData.getText("129"), "<color=#00ff00>" + attackPowerLevel + "%</color>");
            // After a purchase from level 0 to 1, the next price becomes 200.
            attackPowerGoldNumber = (attackPowerLevel + 1) * 100;
            attackPowerGold.text = attackPowerGoldNumber.ToString();
        }
        else
        {
            // Text "65" is shown both when diamonds fall short and when no user data exists.
            umc.DisplayTips(GameData.getText("65"), 0);
        }
        // Saving happens on both the success path and the failure path.
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 攻击速度升级
    /// </summary>
    public void AttackSpeed()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // Same rule as AttackPower, but checked against the speed price, which is tracked
        // separately from the other two stats.
        if (umc.diamondsNumber >= attackSpeedGoldNumber && userData != null)
        {
            umc.diamondsNumber = umc.diamondsNumber - attackSpeedGoldNumber;
            if (userData != null)
            {
                userData.DiamondsConsumption(umc.diamondsNumber);
            }
            attackSpeedLevel = attackSpeedLevel + 1;
            if (userData != null)
            {
                userData.AttackSpeedLevel = attackSpeedLevel;
            }
            // The slider uses the speed stat's own upper limit from user data.
            UpgradeDisplay(attsped, attackSpeedLevel / (float)userData.AttackSpeedLevelUpper);
            attackSpeedIntroduce.text = string.Format(GameData.getText("131"), "<color=#00ff00>" + attackSpeedLevel + "%</color>");
            // The next speed price follows the same (level + 1) * 100 rule.
            attackSpeedGoldNumber = (attackSpeedLevel + 1) * 100;
            attackSpeedGold.text = attackSpeedGoldNumber.ToString();
        }
        else
        {
            umc.DisplayTips(GameData.getText("65"), 0);
        }
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 攻击范围升级
    /// </summary>
    public void AttackRange()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // Same rule again, checked against the range price.
        if (umc.diamondsNumber >= attackRangeGoldNumber && userData != null)
        {
            umc.diamondsNumber = umc.diamondsNumber - attackRangeGoldNumber;
            if (userData != null)
            {
                userData.DiamondsConsumption(umc.diamondsNumber);
            }
            attackRangeLevel = attackRangeLevel + 1;
            if (userData != null)
            {
                userData.AttackRangeLevel = attackRangeLevel;
            }
            // The slider uses the range stat's own upper limit from user data.
            UpgradeDisplay(attrang, attackRangeLevel / (float)userData.AttackRangeLevelUpper);
            attackRangeIntroduce.text = string.Format(GameData.getText("133"), "<color=#00ff00>" + attackRangeLevel + "%</color>");
            attackRangeGoldNumber = (attackRangeLevel + 1) * 100;
            attackRangeGold.text = attackRangeGoldNumber.ToString();
        }
        else
        {
            umc.DisplayTips(GameData.getText("65"), 0);
        }
        // Saving runs whether or not the purchase went through.
        GlobalManager.saveUserData(userData);
    }
}
