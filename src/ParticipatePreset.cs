/*
 * One row of the joined-challenge list showing the challenge number, creator, creator's score and
 * stake. ClickPanel fetches the result with MyJoinData and opens ChallengeSettlementPanel with it,
 * or shows the error tip.
 */
using Communication;
using UnityEngine;
using UnityEngine.UI;

public class ParticipatePreset : MonoBehaviour {
    public Text textA;
    public Text textB;
    public Text textC;
    public Text textD;
    public MyJoinListMode mjm;
    public ChallengePanel challengePanel;

    public void OpenPanel()
    {
        textA.text = "挑战编号：" + mjm.Id;
        textB.text = "创建者ID：" + mjm.Name;
        textC.text = "创建者水平：" + mjm.Score;
        textD.text = mjm.SingleStake + "";
    }

    /// <summary>
    /// 开始领取
    /// </summary>
    public void ClickPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            MyJoinDataResponse resultData = ApiManager.MyJoinData(userData.UserId, mjm.Id);
            if (resultData != null && resultData.Result)
            {
                // mjdr is assigned before OpenPanel because OpenPanel reads it.
                challengePanel.challengeSettlementPanel.mjdr = resultData;
                challengePanel.challengeSettlementPanel.OpenPanel();
            }
            else
            {
                challengePanel.umc.DisplayTips(resultData == null ? GameData.getText("386") : resultData.ErrorMsg, 0);
            }
        }
    }
}
