/*
 * Drives one stone item in the shop through a status of 1 buy, 2 equip or 3 in use. StoneStatus
 * sets the status and switches between the price text and a status label. ConfirmCost acts on the
 * current status, either buying with diamonds or equipping, and AdsConfirmCost grants the stone
 * after an ad. Each purchase or equip saves the user data and asks the ShopPanel to refresh stone
 * states.
 */
using UnityEngine;
using UnityEngine.UI;
#pragma warning disable CS0618 // 类型或成员已过时

public class StoneSkin : MonoBehaviour
{


    public Image commodityIcon;
    public Text number;
    [System.NonSerialized]
    public int numberNumber;
    [System.NonSerialized]
    public int paymentID;
    public Text introuduce;
    public Text goldCurrency;
    public Text introduction;
    [System.NonSerialized]
    public int priceNumber;
    [System.NonSerialized]
    public int shopType;
    [System.NonSerialized]
    public GemstoneController gc;
    [System.NonSerialized]
    public string m_ProductID;

    //显示状态，1购买 2装备 3使用中
    [System.NonSerialized]
    public int stoneStatus = 0;
    [System.NonSerialized]
    public ShopPanel sp;
    [System.NonSerialized]
    public UIMainController umc;

    public Button adsBtn;

    /// <summary>
    /// Status 1 buys only if gc.diamondsCoin covers priceNumber: it passes the negated price to
    /// DiamondsCoinDisPlay, reads gc.diamondsCoin again for the shop label, records paymentID as
    /// purchased and moves to status 2. Status 2 makes paymentID the chosen stone, and status 3 or
    /// any other value does nothing.
    /// </summary>
    public void ConfirmCost()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData u = GlobalManager.getUserData();
        switch (stoneStatus)
        {
            case 1:
                if (gc.diamondsCoin >= priceNumber)
                {
                    GemDataUser.gemDataUser.DiamondsCoinDisPlay(-priceNumber);
                    sp.gemsNumber.text = gc.diamondsCoin.ToString();
                    u.PurchaseStone.Add(paymentID);
                    stoneStatus = 2;
                    sp.OpenTheStone(4);
                    sp.ChangeStateCom(ShopType.石头);
                    GlobalManager.saveUserData(u);
                }
                else
                {
                    // With too few diamonds it shows localized tip 65 and changes nothing.
                    umc.DisplayTips(GameData.getText("65"), 0);
                }
                break;
            case 2:
                u.ChooseStone = paymentID;
                sp.ChangeStateCom(ShopType.石头);
                GlobalManager.saveUserData(u);
                sp.OpenTheStone(4);
                break;
            default:

                break;
        }
    }


    /// <summary>
    /// 状态，1购买，2装备，3使用
    /// </summary>
    /// <param name="status"></param>
    public void StoneStatus(int status)
    {
        // The ad button is hidden for every status, including values outside 1 to 3, which also
        // leave stoneStatus unchanged.
        adsBtn.gameObject.SetActive(false);
        switch (status)
        {
            case 1:
                goldCurrency.gameObject.SetActive(true);
                introduction.gameObject.SetActive(false);
                stoneStatus = 1;
                break;
            case 2:
                goldCurrency.gameObject.SetActive(false);
                introduction.gameObject.SetActive(true);
                introduction.text = GameData.getText("194");
                stoneStatus = 2;
                break;
            case 3:
                goldCurrency.gameObject.SetActive(false);
                introduction.gameObject.SetActive(true);
                // sp.colour is used as a format string, with text 195 inserted as its first
                // argument.
                introduction.text = string.Format(sp.colour, GameData.getText("195"));
                stoneStatus = 3;
                break;
            default:
                break;


        }
    }




    /// <summary>
    /// 用广告购买
    /// </summary>
    public void AdsConfirmCost()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        if (HeadlinesAds.headlinesAds.isAds)
        {
            // The callback is assigned before PlayerAds, so it is already in place when the ad is
            // played. It fetches the user data when it runs and grants the stone without any
            // diamond check.
            HeadlinesAds.headlinesAds.adsFinished = () =>
            {
                UserData u1 = GlobalManager.getUserData();
                u1.PurchaseStone.Add(paymentID);
                stoneStatus = 2;
                sp.OpenTheStone(4);
                sp.ChangeStateCom(ShopType.石头);
                GlobalManager.saveUserData(u1);
            };


            HeadlinesAds.headlinesAds.PlayerAds();

        }
        else
        {
            umc.DisplayTips(GameData.getText("214"), 0);

        }

    }
}
