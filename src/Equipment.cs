/*
 * Manages one talent equipment slot on the talent panel, whose equipmentState selects among three
 * looks: locked, unlocked but empty, and holding a bound talent. Unlocking asks for confirmation,
 * then spends gems through GemDataUser, marks the slot unlocked in the saved user data and redraws
 * the panel. Removing a talent gives it back to the talent list and empties the slot. If a run is
 * in progress, removal first asks to discard that saved progress.
 */
using RangerGame;
using UnityEngine;
using UnityEngine.UI;

public class Equipment : MonoBehaviour
{
    public int equipmentID;//装备下标
    public Image equipmentIcon;//装备图标
    public Image notUnlock;
    public TalentPanel talentPanel;//技能面板
    public Button closeEquiBtn;
    public Button unlockEquiBtn;
    public Text equipmentName;
     [System.NonSerialized]
    public int equipmentState;//解锁状态
     [System.NonSerialized]
    public int equipmentTalentID;//装备绑定的天赋ID
    [System.NonSerialized]
    public  Talent talent;
     
    public void UnlockEquipment() 
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // The price table is indexed by equipmentID - 1, so slot 1 uses the first price and
        // equipmentID must be at least 1.
        int price = Consts.UNLOCK_PRICE_GIFTED_SLOT[equipmentID - 1];
        // The price is formatted into text 310. The purchase runs only in the confirm callback,
        // and the cancel callback does nothing.
        TipsUtils.ShowConifrmPanel(string.Format(GameData.getText("310"), price), () => 
        {
            UserData userData = GlobalManager.getUserData();
            if (userData.CurrencyGem >= price)
            {
                // A negative amount lowers the gem balance; DiamondsCoinDisPlay saves and uploads
                // the new balance itself.
                GemDataUser.gemDataUser.DiamondsCoinDisPlay(-price);//减少绿宝石
                // State 1 marks this slot unlocked; RefreshEquipment then draws it through case 1
                // once the panel sets equipmentState.
                userData.EquiTalentsState[equipmentID] = 1;
                GlobalManager.saveUserData(userData);
                talentPanel.RefreshEquipment();
                talentPanel.RefreshBones();
            }
            else
            {
                // With too few gems nothing is spent and only tip 65 is shown.
                talentPanel.umc.DisplayTips(GameData.getText("65"), 0f);
            }

        }, () =>
        {
        });
    }
    public void CloseEquipment() 
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//音效
   
        UserData userData = GlobalManager.getUserData();
        // A progressState of 0 means there is no saved run to lose, so the talent is removed
        // without asking.
        if (userData.progressState == 0)
        {
            RemoveEquipment(userData);
        }
        else
        {
            TipsUtils.ShowConifrmPanel(string.Format(GameData.getText("313")), () => 
            {
                // The saved run is dropped before removal, and the main UI is refreshed afterwards
                // so it no longer shows that run.
                userData.progress = null;
                RemoveEquipment(userData);
                talentPanel.umc.UMCRefreshData();
            }, () =>
            {
            });
        }
    }

    /// <summary>
    /// Three writes keep the slot and talent lists consistent: the talent goes back to state 1, the
    /// slot's talent entry is cleared to 0, and the slot stays unlocked (1) rather than locked. The
    /// data is saved before the talent list and slots are redrawn.
    /// </summary>
    private void RemoveEquipment(UserData userData)
    {
        userData.talentsState[equipmentTalentID] = 1;
        userData.EquiTalents[equipmentID] = 0;//消除装备天赋
        userData.EquiTalentsState[equipmentID] = 1;
        GlobalManager.saveUserData(userData);
        talentPanel.RefreshTalent();
        talentPanel.RefreshEquipment();
    }

    /// <summary>
    /// 显示装备天赋信息
    /// </summary>
    public void DisplayInformation() 
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//音效
        if(talent != null) talent.DisplayInformation();
    }
    public void RefreshEquipment() 
    {
        // States other than 0, 1 and 2 match no case and leave the widgets as they were.
        switch (equipmentState)
        {
            case 0://未解锁装备插槽
                equipmentIcon.sprite = null;
                equipmentIcon.gameObject.SetActive(false);
                notUnlock.gameObject.SetActive(true);

                closeEquiBtn.gameObject.SetActive(false);
                equipmentName.text = "";

                break;
            case 1://解锁装备插槽
                equipmentIcon.sprite = null;
                equipmentIcon.gameObject.SetActive(false);
                closeEquiBtn.gameObject.SetActive(false);
                notUnlock.gameObject.SetActive(false);
                equipmentName.text = "";
                break;
            case 2://携带绑定天赋后
                var playerData = GlobalManager.getUserData();
                // Talent data rows are keyed one above the stored index, so talent index 0 reads
                // TalentData row 1.
                var talentData = GameData.getSingleData<TalentData>(equipmentTalentID + 1);
                // The icon is loaded by the resource path held in ComAddress.
                equipmentIcon.sprite = (Sprite)Resources.Load(talentData.ComAddress, typeof(Sprite));
                equipmentIcon.gameObject.SetActive(true);
                closeEquiBtn.gameObject.SetActive(true);
                notUnlock.gameObject.SetActive(false);//未解锁
                // The name line is built from the player's talents entry for this index, text 315
                // and the talent title; without user data the previous name text stays.
                if(playerData != null)
                    equipmentName.text = playerData.talents[equipmentTalentID] + GameData.getText("315")  + talentData.Title;
                break;
        }
    }
}
