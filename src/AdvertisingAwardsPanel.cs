/*
 * Shows an end-of-game reward popup. It works out a green-leaf reward from the wave reached, plus
 * an optional gem reward from a table index. The player either takes the amounts once or watches a
 * rewarded ad to receive five times as much. OpenPanel must run first, because it stores the
 * controller and both amounts in fields that RewardAdvertisement and Reward read later. OnEnable
 * shows the ad button only when the ad service reports ads available. Both payout paths set the
 * controller state to 提示失败 and close the panel.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

public class AdvertisingAwardsPanel:MonoBehaviour
{
    public Image gemIcon;
    public Text gemPrice;
    public Text bonPrice;
    [System.NonSerialized]
    public GemstoneController gc;
    public Button adsButton;
    public Image baseImage;
    /// <summary>
    /// Amounts computed by OpenPanel and paid out later, either once or times five.
    /// </summary>
    private int gemPriceNumber = 0;
    private int greenNumber = 0;
    private int calculatedQave = 0;
    /// <summary>
    /// 打开界面
    /// </summary>
    /// <param name="rew"></param>
    public void OpenPanel(int rew, GemstoneController gC)
    {
        gc = gC;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
        // The wave is reduced by one and capped at 100, so wave 37 gives 36 and wave 150 gives
        // 100.
        if (gc.wave - 1 <= 100)
        {
            calculatedQave = gc.wave - 1;
        }
        else
        {
            calculatedQave = 100;
        }
        // With no enemies left the base is half the capped wave; otherwise one is taken off before
        // halving under integer division, so 36 gives 18 with an empty enemy set and 17 otherwise.
        if (gc.enemySet.Count == 0)
        {
            greenNumber = calculatedQave / 2;
        }
        else
        {
            greenNumber = (calculatedQave - 1) / 2;
        }
        // Scaled by the global settlement rate and truncated to an int, so 18 at a rate of 0.5
        // becomes 27.
        greenNumber=(int)(greenNumber * (1 + GlobalManager .settlementRate ));
        bonPrice.text = "X" + greenNumber;
        // A reward index of 0 means no gem reward: the icon is hidden and no diamonds are granted.
        if (rew != 0)
        {
            gemIcon.gameObject.SetActive(true);
            // The label and the stored amount use the same lookup and scaling, so what is shown
            // matches what is paid; rew must be a valid index into the table.
            gemPrice.text = "X" + (int)(Consts.ADVERTISING_AWARDS_GEM[rew] *(1+GlobalManager .settlementRate ));
            gemPriceNumber = (int)(Consts.ADVERTISING_AWARDS_GEM[rew] * (1 + GlobalManager.settlementRate));
        }
        else
        {
            gemIcon.gameObject.SetActive(false);
            gemPriceNumber = 0;
        }
        // Resetting the scale when the punch finishes leaves the panel at normal size.
        baseImage.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0), 0.5f, 3,1).OnComplete(() =>
        {
            baseImage.transform.localScale = Vector3.one;
        });
    }
    private void OnEnable()
    {
        if (HeadlinesAds .headlinesAds .isAds )
        {
            adsButton .gameObject .SetActive (true);
        }
        else
        {
            adsButton.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 广告奖励
    /// </summary>
    public void RewardAdvertisement()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
       UserData userData = GlobalManager.getUserData();
        // Pays the amounts from the last OpenPanel call once, with no ad involved.
        GemDataUser .gemDataUser .DiamondsCoinDisPlay (gemPriceNumber);
        GemDataUser.gemDataUser.GreenLeafCoinDisPlay(greenNumber);
         gc.uic.DisplayTips(GameData.getText("320"), 0f);
        gc.gs = GemstoneController.GameState.提示失败;
        ClosPanel();
    }
    /// <summary>
    /// 广告奖励
    /// </summary>
    public void DoubleAdvertisement()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (HeadlinesAds.headlinesAds.isAds)
        {
            // The completion callback is assigned before the ad starts, so Reward runs when the ad
            // service reports the ad finished.
            HeadlinesAds.headlinesAds.adsFinished = Reward;
            HeadlinesAds.headlinesAds.PlayerAds();
        }
        else
        {
            // Without ads available nothing is paid and the panel stays open.
            gc.uic.DisplayTips(GameData.getText("214"), 0f);
        }
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void ClosPanel()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 奖励
    /// </summary>
    private void Reward()
    {
        gc.uic.DisplayTips(GameData.getText("320"), 0.5f);
        // Pays five times each amount, so 27 green leaves becomes 135.
        GemDataUser.gemDataUser.DiamondsCoinDisPlay(gemPriceNumber * 5);
        GemDataUser.gemDataUser.GreenLeafCoinDisPlay(greenNumber * 5);
        gc.gs = GemstoneController.GameState.提示失败;
        ClosPanel();
    }
}
