/*
 * Turns the player's diamonds or green leaves into a promotion code. SwitchReward picks the
 * currency, and Generate checks the entered amount against a minimum and the player's balance.
 * Generate then asks the server for a code and deducts the amount only after a successful reply.
 * Displayer decodes the returned code, switches to the receive view and shows it; Copy puts the
 * decoded code on the system clipboard. ClosePanel clears the input and resets the selection to
 * diamonds.
 */
using UnityEngine;
using UnityEngine.UI;

public class GeneratePanel : MonoBehaviour
{
    public UIMainController umc;
    public CreateNamePanel cnp;
    public GameObject generate;
    public GameObject receive;
    public Image diamonds;
    public Image green;
    public InputField inputField;
    public Text display;
    /// <summary>
    /// 0 selects diamonds and 1 selects green leaves; SwitchReward maps any nonzero argument to 1.
    /// </summary>
    public int ID;
    public int Count;
    /// <summary>
    /// Decoded code from the last successful Generate; this is what Copy puts on the clipboard.
    /// </summary>
    public string Code="";
    public void OpenPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
        generate.gameObject.SetActive(true);
        receive.gameObject.SetActive(false);
    }
    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
        inputField.text = "";
        diamonds.gameObject.SetActive(true);
        green.gameObject.SetActive(false);
        // Reset together with the icons above, so the next opening starts on diamonds.
        ID = 0;
        Count = 0;
    }
    public void SwitchReward(int id)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (id==0)
        {
            ID = 0;
            diamonds.gameObject.SetActive(true);
            green.gameObject.SetActive(false);
        }
        else
        {
            ID = 1;
            diamonds.gameObject.SetActive(false);
            green.gameObject.SetActive(true);
        }
    }
    public void Generate()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // A user with an empty GemName is sent to the name panel with a no-op callback, and
        // nothing is generated.
        if (userData!=null&&userData.GemName=="")
        {
            cnp.OPenPanel(Empty,"");
            return;
        }
        int parsedCount;
        // Empty or non-numeric input gives 0, and a Count of 0 skips the whole request.
        Count = int.TryParse(inputField.text, out parsedCount) ? parsedCount : 0;
        if (userData!=null&&Count!=0)
        {
            if (ID == 0)
            {
                // Diamond codes need at least 1000 and enough CurrencyGem: 800 fails the minimum,
                // and 1500 with 1200 held fails the balance check.
                if(Count<1000)
                {
                    TipsUtils.ShowConifrmPanel(GameData.getText("476"), () => { }, () => { });
                    return;
                }
                if (userData.CurrencyGem < Count)
                {
                    TipsUtils.ShowConifrmPanel(GameData.getText("65"), () => { }, () => { });
                    return;
                }
            }
            if (ID == 1)
            {
                // Green-leaf codes need at least 3000 and enough CurrencyBone.
                if (Count < 3000)
                {
                    TipsUtils.ShowConifrmPanel(GameData.getText("476"), () => { }, () => { });
                    return;
                }
                if (userData.CurrencyBone < Count)
                {
                    TipsUtils.ShowConifrmPanel(GameData.getText("301"), () => { }, () => { });
                    return;
                }
            }
            // Currency is taken only when the response is non-null with Result true, so a failed
            // request leaves both the balance and the view unchanged.
            RangerCommonAPI.Communication.Response.GeneratePromotionAward generateResponse = ApiManager.GeneratePromotionAward(userData.UserId, ID, Count);
            if (generateResponse!=null&&generateResponse.Result)
            {
                if (ID == 0)
                {
                    // A negative amount deducts through the same display method that grants
                    // rewards.
                    GemDataUser.gemDataUser.DiamondsCoinDisPlay(-Count);
                }
                if (ID == 1)
                {
                    GemDataUser.gemDataUser.GreenLeafCoinDisPlay(-Count);
                }
                Displayer(generateResponse.PromotionCode);
            }
        }
    }
    
    /// <summary>
    /// 复制
    /// </summary>
    public void Copy()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        umc.DisplayTips(GameData.getText("477"), 0.5f);
        GUIUtility.systemCopyBuffer = Code;
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="encodedCode"></param>
    private void Displayer(string encodedCode)
    {
        // The code arrives encoded and is decoded with a fixed key before it is shown and stored
        // for Copy.
        Code =EncryptUtils.symmetry_Decode (encodedCode,"PROMO_DECODE_KEY");
        generate.gameObject.SetActive(false);
        receive.gameObject.SetActive(true);
        display.text = string.Format(GameData.getText("473"), Code);
    }
    private void Empty()
    {

    }
}
