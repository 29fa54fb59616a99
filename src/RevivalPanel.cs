/*
 * Offers a revival paid in diamonds, priced from a table indexed by how many revivals the player
 * has used. OpenPanel stores the GemstoneController that the other buttons act on, so it must run
 * before GemResurrection or CancelResurrection. Paying deducts diamonds, restores base health,
 * updates the saved revival count and moves the game state on. Cancelling only sets a different
 * state and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RevivalPanel : MonoBehaviour
{
    public Text price;     //价格
    public Image baseImage;  //动画的图片
    [System.NonSerialized]
    public int priceNumber;     // 价格
    [System.NonSerialized]
    public GemstoneController gc;
    /// <summary>
    /// 打开复活界面
    /// </summary>
    /// <param name="resurrectionsNumber"></param>
    public void OpenPanel(int resurrectionsNumber, GemstoneController gC)
    {
        //播放音效
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(true);
        // resurrectionsNumber indexes Consts.RESURRECTION_CONSUMPTION, so it must be within that
        // array.
        price.text = "X" + Consts.RESURRECTION_CONSUMPTION[resurrectionsNumber].ToString();
        priceNumber = Consts.RESURRECTION_CONSUMPTION[resurrectionsNumber];
        gc = gC;
          
        //放大缩小动画效果
        baseImage.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0f), 0.5f, 3, 1).OnComplete(delegate
        {
            //平滑结束后还原原大小
            baseImage.transform.localScale = Vector3.one;
        });
    }
    /// <summary>
    /// 钻石复活
    /// </summary>
    public void GemResurrection()
    {
        //播放音效
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // If the player can't afford it, the buy-gem panel is opened and this panel stays open.
        if (gc.diamondsCoin >= priceNumber)
        {
            GemDataUser.gemDataUser.DiamondsCoinDisPlay(-priceNumber);
            // Health is raised by the gap to Consts.BASAL_BLOOD_VOLUME, e.g. a baseBloodVolume of
            // 5 against a base of 20 adds 15.
            int resurrectionValue = (Consts.BASAL_BLOOD_VOLUME - gc.baseBloodVolume);
            gc.uic.BloodVolumeModification(resurrectionValue);       //修改宝石生命值
            UserData userData = GlobalManager.getUserData();
            // The raised count makes the next OpenPanel read the following entry in the price
            // table.
            userData.ResurrectionsNumber++;     //复活次数加1
            userData.PurchaseProbability = 0;                 //购买概率初始化归0
            // Runs before gc.wave is incremented, so it sees the current wave.
            gc.PreservationProgress();         //保存玩家进度
            ClosePanel();                      //关闭复活界面
            gc.gs = GemstoneController.GameState.提示放置;//开始游戏
            if (userData.GameMode == 0 && gc.wave >= 30)
            {
                userData.NoviceGemMode = 1; //开启新手教程    
                gc.GemSettlement();       //新手教学结算
            }
            gc.wave++;
            GlobalManager.saveUserData(userData);
        }
        else
        {
            gc.uic.buyGemPanel.gameObject.SetActive(true);
        }

    }
    /// <summary>
    /// 取消复活
    /// </summary>
    public void CancelResurrection()
    {
        //播放音效
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gc.gs = GemstoneController.GameState.提示广告;//继续游戏
        this.gameObject.SetActive(false);    //关闭复活界面
    }
    /// <summary>
    /// 关闭复活界面
    /// </summary>
    public void ClosePanel()
    {
        //播放音效
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(false);
    }
}
