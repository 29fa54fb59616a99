/*
 * Drives one maze skin shop entry through stoneStatus 1 not bought, 2 owned and 3 in use, like the
 * ground skin entry but with PurchaseMaze and shop tab 5. Choosing an owned maze marks it as the
 * purchased maze in use and sets the built maze choice to -1. AdsConfirmCost grants ownership
 * after a finished ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class MazeSkin : MonoBehaviour
{
    public Image commodityIcon;
    public Text nameG;
    [System.NonSerialized]
    public int paymentID;
    public Text goldCurrency;
    public Text introduction;
    public Text introduce;
    [System.NonSerialized]
    public int priceNumber;
    [System.NonSerialized]
    public GemstoneController gc;
    [System.NonSerialized]
    public int stoneStatus;
    [System.NonSerialized]
    public ShopPanel sp;
    [System.NonSerialized]
    public UIMainController umc;
    public Button adsBtn;

    //调用页面购买
    public void ConfirmCost()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // State 3 falls to default and does nothing.
        switch (stoneStatus)
        {
            case 1:
                if (gc.diamondsCoin >= priceNumber)
                {
                    GemDataUser.gemDataUser.DiamondsCoinDisPlay(-priceNumber);
                    sp.gemsNumber.text = gc.diamondsCoin.ToString();
                    // The bought paymentID is added to PurchaseMaze and saved. State 2 makes the
                    // next click select it.
                    userData.PurchaseMaze.Add(paymentID);
                    stoneStatus = 2;
                    sp.OpenTheStone(5);
                    sp.ChangeStateCom(ShopType.迷宫);
                    GlobalManager.saveUserData(userData);
                }
                else
                {
                    umc.DisplayTips(GameData.getText("65"), 0);
                }
                break;
            case 2:
                // UseMazeCategory 1 is the value StoneStatus(3) checks before showing the in-use
                // label. ChooseMazeBuild is set to -1 at the same time.
                userData.UseMazeCategory = 1;
                userData.ChooseMazePurchase = paymentID;
                userData.ChooseMazeBuild = -1;
                sp.ChangeStateCom(ShopType.迷宫);
                GlobalManager.saveUserData(userData);
                sp.OpenTheStone(5);
                break;
            default:
                break;
        }


    }

    /// <summary>
    /// 设置不同状态下商品的显示
    /// </summary>
    /// <param name="status"></param>
    public void StoneStatus(int status)
    {
        adsBtn.gameObject.SetActive(false);
        switch (status)
        {
            case 1:
                //没买样式
                goldCurrency.gameObject.SetActive(true);
                introduce.gameObject.SetActive(false);
                stoneStatus = 1;
                break;
            case 2:
                //可以装扮的显示
                goldCurrency.gameObject.SetActive(false);
                introduce.gameObject.SetActive(true);
                introduce.text = GameData.getText("194");
                stoneStatus = 2;
                break;
            case 3:
                //已经装扮的显示
                goldCurrency.gameObject.SetActive(false);
                introduce.gameObject.SetActive(true);
                // State 3 is confirmed against saved data. Only with UseMazeCategory 1 does it
                // show the in-use label and set stoneStatus to 3; otherwise it shows the
                // selectable label and stoneStatus keeps its earlier value.
                UserData userData = GlobalManager.getUserData();
                introduce.text = GameData.getText("194");
                if (userData.UseMazeCategory == 1)
                {
                    stoneStatus = 3;
                    introduce.text = string.Format(sp.colour, GameData.getText("195"));
                }
               
                break;

        }
    }

    //广告购买
    public void AdsConfirmCost()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (HeadlinesAds.headlinesAds.isAds)

        {
            // This callback replaces any earlier adsFinished handler and grants ownership at no
            // cost once the ad finishes. Without an available ad, text 214 is shown.
            HeadlinesAds.headlinesAds.adsFinished = () =>
            {
                UserData userData = GlobalManager.getUserData();
                userData.PurchaseMaze.Add(paymentID);
                stoneStatus = 2;
                sp.OpenTheStone(5);
                sp.ChangeStateCom(ShopType.迷宫);
                GlobalManager.saveUserData(userData);
            };
            HeadlinesAds.headlinesAds.PlayerAds();
        }
        else
        {
            umc.DisplayTips(GameData.getText("214"), 0);

        }
    }
}
