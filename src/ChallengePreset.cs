/*
 * One row of the open-challenge list: OpenPanel shows the challenge number, creator, creator's
 * best score and per-game stake from clm. ClickPanel joins it after local checks of password and
 * balance, then on server success deducts the stake from the display, stores ChallengeID,
 * ChallengeType 2 and GameMode 1 in saved user data, closes the panel and starts the game scene.
 */
using Communication;
using UnityEngine;
using UnityEngine.UI;

public class ChallengePreset : MonoBehaviour
{
    public Text textA;
    public Text textB;
    public Text textC;
    public Text textD;
    public GameObject gobA;
    public InputField inputField;
    public ChallengeListMode clm;
    public ChallengePanel challengePanel;

    public void OpenPanel()
    {
        textA.text = "挑战编号：" + clm.Id;
        textB.text = "创建者ID：" + clm.Name;
        textC.text = "创建者水平：" + clm.BestScore;
        textD.text = clm.SingleStake + "";
        // The lock marker gobA shows only for challenges with a password.
        gobA.SetActive(!string.IsNullOrEmpty(clm.Password));
    }

    public void ClickPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // An empty password skips the check; otherwise the input must match exactly.
        if (!string.IsNullOrEmpty(clm.Password)
            && inputField.text != clm.Password)
        {
            challengePanel.umc.DisplayTips("密码不对！", 0);
            return;
        }
        UserData userData = GlobalManager.getUserData();
        if (userData!=null)
        {
            // Example: CurrencyBone 500 against a SingleStake of 1000 stops here with a tip and no
            // request.
            if (userData.CurrencyBone< clm.SingleStake)
            {
                challengePanel.umc.DisplayTips("绿叶不足！", 0);
                return;
            }
            ResponseBase resultData = ApiManager.CreateChallengeBattle(userData.UserId, clm.Id);
            if (resultData != null && resultData.Result)
            {
                // 显示绿叶
                GemDataUser.gemDataUser.GreenLeafCoinDisPlay(-clm.SingleStake);
                // 记录挑战ID
                userData.ChallengeID = clm.Id;
                userData.ChallengeType = 2;
                // 游戏模式
                userData.GameMode = 1;
                // User data is saved before the panel closes and the scene change is requested.
                GlobalManager.saveUserData(userData);
                challengePanel.ClosePanel();
                challengePanel.umc.StartGamegScene(false);
            }
            else
            {
                challengePanel.umc.DisplayTips(resultData == null ? GameData.getText("386") : resultData.ErrorMsg, 0);
            }
        }
    }
}
