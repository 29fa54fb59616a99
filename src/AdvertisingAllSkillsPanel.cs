/*
 * Panel offering an all-skills bonus either by watching an ad, whose button hides when no ad is
 * ready, or by paying 10 diamonds.
 */
using UnityEngine;
using UnityEngine.UI;

//全员技能广告界面
public class AdvertisingAllSkillsPanel : MonoBehaviour
{
    public Text text;//增加能力属性文本
    public Button adsButtton;//广告按钮
    public void ClosePanel()//关闭面板
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        this.gameObject.SetActive(false);
    }
    private void OnEnable()
    {
        //当没有广告的时候隐藏广告按钮
        this.adsButtton.gameObject.SetActive(HeadlinesAds.headlinesAds.isAds); 
    }
    public void AdsFinished()//完成观看
    {
        //判断是否存在广告
        if (HeadlinesAds.headlinesAds.isAds)
        {
            //播放广告动画
            HeadlinesAds.headlinesAds.PlayerAds();
        }         
    }
    // 钻石观看完成
    public void GemFinished()
    {
        // Exactly 10 diamonds is enough; the deduction and the reward only happen together.
        if (GemstoneController.gc.diamondsCoin>=10)
        {
            //扣除钻石
            GemDataUser.gemDataUser.DiamondsCoinDisPlay(-10);
            //奖励分配动画
            HeadlinesAds.headlinesAds.AwardDistribution();
        }else
        {
            //弹出提示
            GemstoneController.gc.uic.DisplayTips(GameData.getText("65"),0);
        }
    }
}
