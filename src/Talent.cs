/*
 * Drives one talent entry in the talent list. It shows the entry's name, price and buttons from
 * talentLevel and talentUnlockState, and turns clicks into unlock, upgrade, equip, refund and
 * ad-reward actions. Each action that changes progress loads the user data from GlobalManager and
 * writes the slot at talentData.ID - 1 in talentsState and/or talents. It then saves and asks
 * talentPanel to refresh the list and the currency display. talentPanel, talentData, talentLevel
 * and talentUnlockState are not serialized, so the owning panel must assign them before
 * RefreshTalent or any button handler runs.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//天赋
public class Talent : MonoBehaviour
{
    public Image talentIcon;
    public Text talentState;
    public Text talentPrice;
    public Image notUnlockPanel;
    public Text talentUpgradePrice;
    public Text talentName;
    public Image talentRecoveryImage;
    public Button talentRecoveryButton;
    /// <summary>
    /// ButtonsState indexes this list from 0 to 4, so it must hold at least five buttons.
    /// </summary>
    public List<Button> buttons = new List<Button>();

    [NonSerialized]
    public TalentPanel talentPanel;
    [NonSerialized]
    public TalentData talentData;
    [NonSerialized]
    public int talentLevel;
    [NonSerialized]
    public int talentUnlockState;

    /// <summary>
    /// Set just before each purchase and read again inside the confirm callback of UnlockTalent.
    /// </summary>
    private int price;
    // Use this for initialization
    void Start()
    {
        TalentRecoveryDisPlay(false);//天赋面板
    }

/// <summary>
/// 显示信息
/// </summary>
    public void DisplayInformation()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        talentPanel.OpenIntroducePanel(talentData);
    }
/// <summary>
/// 解锁天赋
/// </summary>
    public void UnlockTalent()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Stored before the dialog, so the formatted message and the later balance check use the
        // same amount.
        price = talentData.UnlockPrice;
        TipsUtils.ShowConifrmPanel(string.Format(GameData.getText("300"), this.price), delegate {
            UserData userData = GlobalManager.getUserData();
            // The balance is checked only after confirmation, against freshly loaded user data.
            if (userData.CurrencyBone >= price)
            {
                // Spending passes a negative amount; TalentRecovery passes a positive refund.
                GemDataUser.gemDataUser.GreenLeafCoinDisPlay(-price);
                // ID is 1-based, so talent 1 lives at index 0; unlocking sets both the state and
                // the level to 1.
                userData.talentsState[talentData.ID - 1] = 1;
                userData.talents[talentData.ID - 1] = 1;
                GlobalManager.saveUserData(userData);
                this.talentPanel.RefreshTalent();
                this.talentPanel.RefreshBones();
            }
            else
            {
                this.talentPanel.umc.DisplayTips(GameData.getText("301"), 0.0f);
            }
        }, delegate { }, true, null);
    }
/// <summary>
/// 启用天赋
/// </summary>
    public void EquipTalent()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // In state 2 the click does nothing beyond the sound.
        if (talentUnlockState!=2)
        {
            UserData userData = GlobalManager.getUserData();
            // With progressState 0 the talent is equipped at once; otherwise the user must confirm
            // first, and confirming clears userData.progress.
            if (userData.progressState == 0)
            {
                talentPanel.EquipTalent(talentData.ID - 1, this);//启用BUFF
                talentPanel.RefreshTalent();//天赋列表刷新
                return;
            }

            TipsUtils.ShowConifrmPanel(string.Format(GameData.getText("312")), delegate
            {
                userData.progress = null;
                talentPanel.EquipTalent(talentData.ID - 1, this);//启用BUFF
                talentPanel.RefreshTalent();//天赋列表刷新
                // Only the confirmed path also calls UMCRefreshData after the list refresh.
                talentPanel.umc.UMCRefreshData();
                
            }, delegate { }, true, null);
          
        } 
    }
/// <summary>
/// 升级天赋
/// </summary>
    public void UpgradeTalent()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData= GlobalManager.getUserData();
        // Upgrading from level L costs LevelPrice[L - 1], so level 1 pays LevelPrice[0]; unlike
        // unlocking, no confirmation is shown.
        price = talentData.LevelPrice[talentLevel - 1];
        if (userData.CurrencyBone >= this.price)
        {
            GemDataUser.gemDataUser.GreenLeafCoinDisPlay( - price);
            // Only the saved level goes up by one; talentLevel on this object is not changed here.
            userData.talents[talentData.ID-1]+=1;
            GlobalManager.saveUserData(userData);
            talentPanel.RefreshTalent();
            talentPanel.RefreshBones();
            talentPanel.umc.DisplayTips(GameData.getText("316"),0.0f);
        }
        else
        {
            talentPanel.umc.DisplayTips(GameData.getText("301"), 0.0f);
        }
    }

/// <summary>
/// 设置刷新天赋
/// </summary>
    public void RefreshTalent()
    {
        // Three displays: locked (level 0 and state 0), maxed (level equals LevelCount) and
        // upgradable. For example, with LevelCount 5, level 3 shows LevelPrice[2] and button state
        // 2, while level 5 shows state 3 with no price.
        if (talentLevel == 0 && talentUnlockState == 0)
        {
            talentName.text = talentData.Title;
            ButtonsState(1);
            talentPrice.text = talentData.UnlockPrice.ToString();
        }
        else if (talentLevel==talentData.LevelCount)
        {
            talentName.text = talentLevel + GameData.getText("315") + talentData.Title;
            ButtonsState(3);
        }
        else
        {
            talentName.text = talentLevel+ GameData.getText("315") + talentData.Title;
            talentUpgradePrice.text = talentData.LevelPrice[talentLevel-1].ToString();
            ButtonsState(2);
        }
        // The state text depends only on the unlock state, whichever level branch ran above.
        if (talentUnlockState == 2)
        {
            talentState.text = GameData.getText("304");
        }
        else
        {
            talentState.text = GameData.getText("305");
        }
}

    /// <summary>
    /// 天赋回收面板展示
    /// </summary>
    public void TalentRecoveryDisPlay(bool isOpen)
    {
        talentRecoveryImage.gameObject.SetActive(isOpen);
        // The recovery button appears only when the overlay opens for a talent that has a level
        // and is not in state 2.
        if (isOpen && talentUnlockState != 2 && talentLevel != 0)
        {
            talentRecoveryButton.gameObject.SetActive(true);
        }
        else
        {
            talentRecoveryButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 天赋回收按钮
    /// </summary>
    public void TalentRecovery()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        int price = talentData.UnlockPrice;
        // The refund sums what reaching the current level cost: the unlock price plus
        // LevelPrice[0] up to LevelPrice[talentLevel - 2]. For example, unlock 100, LevelPrice
        // {50, 80} and level 3 give 100 + 50 + 80 = 230.
        for (int i = 0; i < talentLevel-1; i++)
        {
            price += talentData.LevelPrice[i];
        }
        // Keeps 80 percent, truncated: 230 becomes 184, and level 1 with unlock price 100 returns
        // 80.
        price = (int)(price * 0.8f);
        TipsUtils.ShowConifrmPanel(string.Format(GameData.getText("345"), price), delegate
        {
            UserData userData = GlobalManager.getUserData();
            // Both state and level return to 0, so RefreshTalent shows the locked display again.
            userData.talentsState[talentData.ID - 1] = 0;
            userData.talents[talentData.ID - 1] = 0;
            GemDataUser.gemDataUser.GreenLeafCoinDisPlay(price);
            GlobalManager.saveUserData(userData);
            this.talentPanel.RefreshTalent();
            this.talentPanel.RefreshBones();
            this.talentPanel.umc.DisplayTips(GameData.getText("346"), 0.0f);
            this.talentPanel.TalentRecovery();
        }, delegate { }, true, null);
    }

    /// <summary>
    /// 刷新状态按钮
    /// </summary>
    public void ButtonsState(int state)
    {
        // Buttons 3 and 4 are hidden in every state; a value other than 1 to 3 leaves buttons 0 to
        // 2 as they were.
        buttons[3].gameObject.SetActive(false);
        buttons[4].gameObject.SetActive(false);
        switch (state)
        {
            case 1:
                buttons[0].gameObject.SetActive(true);
                buttons[1].gameObject.SetActive(false);
                buttons[2].gameObject.SetActive(false);
                // The locked state shows only button 0 and the not-unlocked cover, and leaves
                // talentUpgradePrice as it was.
                notUnlockPanel.gameObject.SetActive(true);
                break;
            case 2:
                buttons[0].gameObject.SetActive(false);
                buttons[1].gameObject.SetActive(true);
                buttons[2].gameObject.SetActive(true); 
                notUnlockPanel.gameObject.SetActive(false);
                talentUpgradePrice.gameObject.SetActive(true);
                break;
            case 3:
                buttons[0].gameObject.SetActive(false);
                buttons[1].gameObject.SetActive(true);
                buttons[2].gameObject.SetActive(false);
                notUnlockPanel.gameObject.SetActive(false);
                // State 3 hides the upgrade price and state 2 shows it again.
                talentUpgradePrice.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 看广告解锁天赋
    /// </summary>
    public void AdsUnlockTalent()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (HeadlinesAds.headlinesAds.isAds)
        {
            // Assigned with =, so it replaces any earlier callback; the talent is written only
            // once the ad finishes.
            HeadlinesAds.headlinesAds.adsFinished = delegate
            {
                UserData userData = GlobalManager.getUserData();
                userData.talentsState[talentData.ID - 1] = 1;
                userData.talents[talentData.ID - 1] = 1;
                GlobalManager.saveUserData(userData);
                this.talentPanel.RefreshTalent();
                this.talentPanel.RefreshBones();
            };
            HeadlinesAds.headlinesAds.PlayerAds();
        }
        else
        {
            talentPanel.umc.DisplayTips(GameData.getText("214"), 0.0f);
        }
    }

    /// <summary>
    /// 看广告升级天赋
    /// </summary>
    public void AdsUpgradeTalent()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (HeadlinesAds.headlinesAds.isAds)
        {
            HeadlinesAds.headlinesAds.adsFinished = delegate
            {
                UserData userData = GlobalManager.getUserData();
                // Adds one level with no price check or charge.
                userData.talents[talentData.ID - 1] += 1;
                GlobalManager.saveUserData(userData);
                this.talentPanel.RefreshTalent();
                this.talentPanel.RefreshBones();
                this.talentPanel.umc.DisplayTips(GameData.getText("316"), 0.0f);
            };
            HeadlinesAds.headlinesAds.PlayerAds();
        }
        else
        {
            talentPanel.umc.DisplayTips(GameData.getText("214"), 0.0f);
        }
    }
}
