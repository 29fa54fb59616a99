/*
 * Represents one shop item whose fields other code fills in. ConfirmCost handles a click according
 * to shopType. In the gold shop it spends diamonds to add gold, capped by a saved running total of
 * bought gold. In the diamond shop it only shows a prompt.
 */
using System;
using BelvoTix;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Commodity : MonoBehaviour
{
    /// <summary>
    /// 商品图标
    /// </summary>
    public Image commodityIcon;

    /// <summary>
    /// 当前商品可以获取的数量
    /// </summary>
    public Text number;

    /// <summary>
    /// 保存当前数量的值，用于给用户数据里面做加法
    /// </summary>
    [NonSerialized]
    public int numberNumber;

    /// <summary>
    /// 商品id
    /// </summary>
    [NonSerialized]
    public int paymentID;

    /// <summary>
    /// 商品介绍
    /// </summary>
    public Text introuduce;

    /// <summary>
    /// 记录金币数量
    /// </summary>
    public Text goldCurrency;
    /// <summary>
    /// 记录钻石数量
    /// </summary>
    public Text gemsCurrency;

    /// <summary>
    /// 保存钻石数量 用于扣钱判断
    /// </summary>
    [NonSerialized]
    public int priceNumber;

    /// <summary>
    /// 商品的类型 1是金币商店 2是钻石商店
    /// </summary>
    [NonSerialized]
    public int shopType;

    /// <summary>
    /// 保存当前子系统
    /// </summary>
    [NonSerialized]
    public GemstoneController gc;

    /// <summary>
    /// 商品id
    /// </summary>
    [NonSerialized]
    public string m_ProductID;

    /// <summary>
    /// 判断是否是一次性商品
    /// </summary>
    [NonSerialized]
    public bool isDisposable;

    /// <summary>
    /// 购买商品回调
    /// </summary>
    [NonSerialized]
    public Action<string> m_PurchaseCallback;

    /// <summary>
    /// 折扣显示
    /// </summary>
    public Image discount;

    [NonSerialized]
    public ShopPanel sp;

    #region 子系统方法

    /// <summary>
    /// 点击购买
    /// </summary>
    public void ConfirmCost()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        //判断商品的类型
        UserData userData = GlobalManager.getUserData();
        // Type 1 checks the lifetime gold cap before money. For example, with 9,500 already
        // bought, a 600 gold item gives 10,100, which is over 10,000, so tip 454 shows and nothing
        // is charged.
        switch (shopType)
        {
            //金币商店
            case 1:
                //开启限制
                if (userData.PurchaseGoldCoins + numberNumber <= 10000)
                {
                    //判断是否有钱
                    if (gc.diamondsCoin >= priceNumber)
                    {
                        // Diamonds are taken through GemDataUser with a negative amount and gold
                        // is added through gc.uic. The bought amount is added to PurchaseGoldCoins
                        // before saving, so the cap counts it.
                        GemDataUser.gemDataUser.DiamondsCoinDisPlay(-priceNumber);
                        //系统充值
                        gc.uic.GoldCoinDisPlay(numberNumber);
                        userData.PurchaseGoldCoins += numberNumber;
                        GlobalManager.saveUserData(userData);
                    }
                    else
                    {
                        // Tip 65 shows when gc.diamondsCoin is below the price.
                        gc.uic.DisplayTips(GameData.getText("65"),0);
                    }
                }
                else
                {
                    gc.uic.DisplayTips(GameData.getText("454"), 0);
                }
                break;
            // 钻石商店
            case 2:
                // Type 2 shows a prompt with text 358 whose two callbacks just return.
                int ryale = userData.CharacterAge;
                TipsUtils.ShowConifrmPanel(GameData.getText("358"), () =>
                {
                    return;
                }, () =>
                {
                    return;
                }, false);
                break;
            default:
                break;
        }
    }

    #endregion
}
