/*
 * One row of the lifting panel. PurchaseProbability spends gold to set the controller's
 * increaseProbability for the next gem draw, shows the boosted chance in the UI, counts the
 * purchase in the save and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 精炼面板（LiftingPanel）的一行：花金币提升下一次抽到这一种宝石的概率
/// </summary>
public class Probability : MonoBehaviour
{
    public Image gemicon;
    public Text gemGroud;        //价格
    public Text gemProbability;  //概率
    [System.NonSerialized]
    public GemstoneController gc;
    [System.NonSerialized]
    public LiftingPanel liftingPanel;
    [System.NonSerialized]
    public string gName;
    [System.NonSerialized]
    public string gcode;
    [System.NonSerialized]
    public int gemLevel;         //宝石等级
    [System.NonSerialized]
    public int genID;            //宝石种类
    [System.NonSerialized]
    public int gGems;
    [System.NonSerialized]
    public int gGroud;           //天赋打折后的价格
    [System.NonSerialized]
    public int gGroudBase;       //原价
    [System.NonSerialized]
    public float gTotalProbability; //表里的概率（百分数）
    [System.NonSerialized]
    public float gProbability;      //加上运气后的概率（百分数）

    /// <summary>
    /// 购买：本回合还没买过（Consts.PROBABILISTIC_PURCHASE_TIMS）且金币够时，扣 gGroud 金币，
    /// 下一次抽取以 gProbability% 的几率得到这一种和这一等级的宝石（GemstoneController.RandomGem）
    /// </summary>
    public void PurchaseProbability()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // The purchase counter lives in UserData and is checked against a limit in Consts; this
        // method only increments it and never resets it.
        if (userData.PurchaseProbability >= Consts.PROBABILISTIC_PURCHASE_TIMS)
        {
            return;
        }
        if (gc.goldCoin < gGroud)
        {
            gc.uic.DisplayTips(GameData.getText("10"));
            return;
        }
        gc.uic.GoldCoinDisPlay(-gGroud);
        // The Vector3 packs three values: x is the gem kind, y the level and z the chance in
        // percent. For example, kind 3 at level 2 with 12.5% becomes (3, 2, 12.5).
        gc.increaseProbability = new Vector3(genID, gemLevel, gProbability);
        gc.uic.liftingProbabilityDisplay.text = gName + gcode + " " + gProbability + "%";
        gc.uic.liftingProbabilityDisplay.gameObject.SetActive(true);
        userData.PurchaseProbability++;
        GlobalManager.saveUserData(userData);
        liftingPanel.ClossPanel();
    }
}
