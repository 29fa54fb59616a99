using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row in the achievement list. ap, gc, umc, ID and price are NonSerialized, so code must
/// assign them after the row is created.
/// </summary>
public class Achievement : MonoBehaviour
{

    #region 定义变量
    /// <summary>
    /// 成就名字
    /// </summary>
    public Text achName;

    /// <summary>
    /// 成就简介
    /// </summary>
    public Text achIntr;

    /// <summary>
    /// 成就
    /// </summary>
    public Text achPrice;

    /// <summary>
    /// 文本显示钻石还是解锁
    /// </summary>
    public Text achPriceImage;

    /// <summary>
    /// 钻石
    /// </summary>
    public Image priceImage;

    /// <summary>
    /// 奖励
    /// </summary>
    public Image diamonds;

    /// <summary>
    /// 成就界面类
    /// </summary>
    [NonSerialized]
    public AchievementPanel ap;

    /// <summary>
    /// 宝石
    /// </summary>
    [NonSerialized]
    public GemstoneController gc;
    /// <summary>
    /// 成就的ID
    /// </summary>
    [NonSerialized]
    public int ID;

    /// <summary>
    /// 成就奖励数值
    /// </summary>
    [NonSerialized]
    public int price;

    /// <summary>
    /// 奖励后成就解锁
    /// </summary>
    public Image unlockText;

    /// <summary>
    /// 主控制器
    /// </summary>
    [NonSerialized]
    public UIMainController umc;
    #endregion


    /// <summary>
    /// 点击领取成就 
    /// </summary>
    public void RewardAch()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // The tip shows the reward before localized text 151. For example, price 50 shows "+50"
        // followed by that text.
        umc.DisplayTips("+" + price + GameData.getText("151"),0);
        UserData userDataAch = GlobalManager.getUserData();
        // The same price is added as diamonds. The ID is then recorded and saved before the panel
        // calls below run.
        GemDataUser.gemDataUser.DiamondsCoinDisPlay(price);
        userDataAch.AchievementReceives.Add(ID);
        GlobalManager.saveUserData(userDataAch);
        ap.DestructionAchPre();
        ap.umc.ShowReminderAchievement();
    }


    /// <summary>
    /// 1是不可领取 2是可领取 3是领取后
    /// </summary>
    /// <param name="status"></param>
    public void AchieStatus(int status)
    {
        // Exactly one of the three images is left active: 1 shows priceImage, 2 shows diamonds, 3
        // shows unlockText. Any other value leaves all three as they were.
        switch (status)
        {
            // 不可领取
            case 1:
                priceImage.gameObject.SetActive(true);
                diamonds.gameObject.SetActive(false);
                unlockText.gameObject.SetActive(false);
                break;
            // 可领取
            case 2:
                priceImage.gameObject.SetActive(false);
                diamonds.gameObject.SetActive(true);
                unlockText.gameObject.SetActive(false);
                break;
            // 领取后      
            case 3:
                priceImage.gameObject.SetActive(false);
                diamonds.gameObject.SetActive(false);
                unlockText.gameObject.SetActive(true);
                break;

        }
    }
    

}
