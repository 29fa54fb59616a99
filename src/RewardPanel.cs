/*
 * Redeems a promotion code typed into secretOrder for an in-game reward. RewardDiamonds checks
 * network reachability and sends the code with the player's id to
 * ApiManager.ReceivePromotionAward. On success it credits diamonds or green-leaf coins through
 * GemDataUser and closes the panel.
 */
using WelleVik.Communication.Response;
using UnityEngine;
using UnityEngine.UI;

public class RewardPanel : MonoBehaviour
{
    public InputField secretOrder;
    public UIMainController umc;
    /// <summary>
    ///打开评论奖励UI
    /// </summary>
    public void OpenPanel()
    {
        //播放音效
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(true);
        secretOrder.text = "";    //清除解密
    }
    /// <summary>
    /// 关闭评论奖励UI
    /// </summary>
    public void ClosePanel()
    {
        //播放音效
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// 开启清除解密
    /// </summary>
    void OnEnable()
    {
        // The code field is cleared each time the panel becomes active, so a reopened panel starts
        // empty.
        secretOrder.text = "";
    }

    public void RewardDiamonds()
    {
        //判断是否有网
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            umc.DisplayTips(GameData.getText("423"), 0f);
            return;
        }

        // With no user data, the request is sent with id 0.
        int id = 0;
        UserData data = GlobalManager.getUserData();
        if (data != null)
        {
            id = data.UserId;
        }

        //获取奖励
        GetPromotionAwardResponse response = ApiManager.ReceivePromotionAward(secretOrder.text, id);
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        // A null response and a false Result both show the same failure tip; a successful response
        // whose category is neither diamonds nor green leaf shows nothing and leaves the panel
        // open.
        if (response != null && response.Result)
        {
            if (response.AwardCategory == (int)AwardCategory.钻石)
            {
                umc.DisplayTips("+" + response.AwardCount + GameData.getText("151"), 0f);
                //添加钻石
                GemDataUser.gemDataUser.DiamondsCoinDisPlay(response.AwardCount);
                this.gameObject.SetActive(false);
                return;
            }
            if (response.AwardCategory == (int)AwardCategory.绿叶)
            {
                umc.DisplayTips("+" + response.AwardCount + GameData.getText("318"), 0f);
                //添加绿叶币
                GemDataUser.gemDataUser.GreenLeafCoinDisPlay(response.AwardCount);
                this.gameObject.SetActive(false);
                return;
            }
        }
        else
        {
            umc.DisplayTips(GameData.getText("269"), 0f);
        }
    }
}
