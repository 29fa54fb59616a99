/*
 * Drives one ground skin shop entry through three states held in stoneStatus: 1 not bought, 2
 * owned and 3 in use. ConfirmCost buys with diamonds in state 1 or selects the ground in state 2,
 * then saves user data and refreshes the shop's ground tab. AdsConfirmCost grants the item after a
 * finished ad. StoneStatus sets the labels and the state for display.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundSkin : MonoBehaviour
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
    public int condition;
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
        // State 3 falls to default, so clicking the ground already in use does nothing.
        switch (stoneStatus)
        {
            case 1:
                if (gc.diamondsCoin >= priceNumber)
                {
                    GemDataUser.gemDataUser.DiamondsCoinDisPlay(-priceNumber);
                    sp.gemsNumber.text = gc.diamondsCoin.ToString();
                    // Ownership is recorded by adding paymentID to PurchaseGroud and saved after
                    // the shop refresh. The entry moves to state 2, so the next click selects it.
                    userData.PurchaseGroud.Add(paymentID);
                    stoneStatus = 2;
                    sp.OpenTheStone(6);
                    sp.ChangeStateCom(ShopType.地面);
                    GlobalManager.saveUserData(userData);
                }
                else
                {
                    umc.DisplayTips(GameData.getText("65"), 0);
                }
                break;
            case 2:
                userData.ChooseGround = paymentID;
                sp.ChangeStateCom(ShopType.地面);
                gc.DisplayGround();
                GlobalManager.saveUserData(userData);
                // ChooseGround also indexes cuttingAudios to pick the background music, so each
                // selectable ground ID needs a clip at that index.
                AudioUtils.playBackGroundMusic(ClickMethod.onlyClickMethod.cuttingAudios[userData.ChooseGround]);
                sp.OpenTheStone(6);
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
        // The ad button is always hidden here. A status outside 1 to 3 does only that and leaves
        // stoneStatus unchanged.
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
                introduce.text = string.Format(sp.colour, GameData.getText("195"));
                stoneStatus = 3;
                break;

        }
    }

	//广告购买
	public void AdsConfirmCost()
	{
		AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
		if (HeadlinesAds.headlinesAds.isAds)
          
        {
			// This callback replaces any earlier adsFinished handler and reads user data only when
			// it runs. It grants the item with no diamond cost.
			HeadlinesAds.headlinesAds.adsFinished = () =>
			{
				UserData userData = GlobalManager.getUserData();
				userData.PurchaseGroud.Add(paymentID);
				stoneStatus = 2;
				sp.OpenTheStone(6);
				sp.ChangeStateCom(ShopType.地面);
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
