/*
 * Backs one shop item whose fields are set from outside. ConfirmCost plays a click sound and acts
 * by shopType: it trades diamonds for gold, hands the product ID to a purchase callback, or trades
 * diamonds for green leaf currency.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GreenLeaf : MonoBehaviour
{
    public Image commodityIcon;
    public Text number;
    [System.NonSerialized]
    public int numberNumber;
    [System.NonSerialized]
    public int paymentID;
    public Text introuduce;
    public  Text goldCurrency;
    public Text gemsCurrency;
    [System.NonSerialized]
    public int priceNumber;
    [System.NonSerialized]
    public int shopType;
    [System.NonSerialized]
    public GemstoneController gc;

    [System.NonSerialized]
    public string m_ProductID;
    [System.NonSerialized]
    public bool isDisposable;
    [System.NonSerialized]
    public Action<string> m_PurchaseCallback;
    public Image discount;
    [System.NonSerialized]
    public ShopPanel sp;
    //调用页面购买
    public void ConfirmCost()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Types 1 and 3 spend priceNumber diamonds only when gc.diamondsCoin covers it, and
        // otherwise show text 65. Any type other than 1, 2 or 3 does nothing.
        switch (shopType)
        {
            case 1:
                if (gc.diamondsCoin >= this.priceNumber)
                {
                    GemDataUser.gemDataUser.DiamondsCoinDisPlay(-priceNumber);
                    // The gold granted is numberNumber, the item's amount, after the diamonds are
                    // deducted.
                    gc.uic.GoldCoinDisPlay(numberNumber);
                }
                else
                {
                    gc.uic.DisplayTips(GameData.getText("65"), 0);
                }
                break;
            case 2:
                // Type 2 spends nothing here. It calls m_PurchaseCallback only when both the
                // callback and m_ProductID are set.
                if (m_PurchaseCallback != null && !string.IsNullOrEmpty(m_ProductID))
                {
                    m_PurchaseCallback(m_ProductID);
                }
                break;
            case 3:
                if (gc.diamondsCoin >= this.priceNumber)
                {
                    GemDataUser.gemDataUser.DiamondsCoinDisPlay(-priceNumber);
                    UserData userData = GlobalManager.getUserData();
                    GemDataUser.gemDataUser.GreenLeafCoinDisPlay(numberNumber);
                    gc.umc.DisplayTips("+" + numberNumber + GameData.getText("318"), 0);
                    sp.leafNumber.text = userData.CurrencyBone.ToString();
                }
                else
                {
                    gc.umc.DisplayTips(GameData.getText("65"), 0);
                }
                break;
            default:
                break;
        }
    }

}
