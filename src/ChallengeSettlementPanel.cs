/*
 * Shows the outcome of a joined challenge and settles it. mjdr must be assigned before OpenPanel,
 * as ParticipatePreset does. BattleResult 1 is shown as a success with a "+" before SettleCount;
 * any other value is a failure with SettleCount as is. ClickPanel calls Settle, credits
 * SingleStake plus SettleCount to the display (stake 1000 and settle 800 give 1800), hides itself
 * and reloads the joined tab.
 */
using Communication;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挑战结算
/// </summary>
public class ChallengeSettlementPanel : MonoBehaviour
{
    public Text textA;
    public Text textB;
    public Text textC;
    public Text textD;
    public ChallengePanel challengePanel;
    public MyJoinDataResponse mjdr;

    public void OpenPanel()
    {
        gameObject.SetActive(true);
        if (mjdr.BattleResult == 1)
        {
            textA.text = "挑战成功";
            textD.text = "+" + mjdr.SettleCount;
        }
        else
        {
            textA.text = "挑战失败";
            textD.text = mjdr.SettleCount + "";
        }
        textB.text = mjdr.CreaterScore + "";
        textC.text = mjdr.ChallengerScore + "";
    }

    public void ClickPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            SettleResponse resultData = ApiManager.Settle(userData.UserId, mjdr.Id);
            if (resultData != null && resultData.Result)
            {
                int leafCount = resultData.SingleStake + resultData.SettleCount;
                //显示绿叶
                GemDataUser.gemDataUser.GreenLeafCoinDisPlay(leafCount);
                gameObject.SetActive(false);
                challengePanel.challenge.SwichList(0);
            }
            else
            {
                challengePanel.umc.DisplayTips(resultData == null ? GameData.getText("386") : resultData.ErrorMsg, 0);
            }
        }
    }
}
