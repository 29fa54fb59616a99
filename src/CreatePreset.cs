/*
 * One row of the created-challenge list, filled from mclm by OpenPanel. ClickPanel fetches the
 * challenge's details with MyCreateData and hands them to EndSettlementPanel, or shows the error
 * tip.
 */
using Communication;
using UnityEngine;
using UnityEngine.UI;

public class CreatePreset : MonoBehaviour {
    public Text textA;
    public Text textB;
    public Text textE;
    public Text textF;
    public Text textG;
    public Text textH;
    public Text textI;
    public Text textJ;
    public Text textK;
    public Text textL;
    public Image mask;
    public MyCreateListMode mclm;
    public ChallengePanel challengePanel;

    public void OpenPanel()
    {
        textA.text = "挑战编号：" + mclm.Id;
        textB.text = "我的得分：" + mclm.Score;
        textE.text="密码：";
        if (!string.IsNullOrEmpty(mclm.Password))
        {
            textE.text += mclm.Password;
        }
        // Opponent 0 means any level; any other value means the same level as the creator.
        if (mclm.Opponent == 0)
        {
            textF.text = "水平不限";
        }
        else
        {
            textF.text = "与我同水平";
        }

        // Status 0 is in progress: the mask and expiry text show, and the hint says only expired
        // or finished challenges settle. Any other status counts as finished and hides both.
        if (mclm.Status == 0)
        {
            textG.text = "进行中";
            mask.gameObject.SetActive(true);
            textK.gameObject.SetActive(true);
            textL.text = "到期或已完成的挑战才能结算";
        }else
        {
            textG.text = "已完成";
            mask.gameObject.SetActive(false);
            textK.gameObject.SetActive(false);
            textL.text = "点击“结算”，领取奖金";
        }
        textH.text = "单局投入:" + mclm.SingleStake;
        // Locked leaves are ChallengeCount times SingleStake, e.g. 5 × 1000 = 5000.
        textI.text = "已锁绿叶:" + (mclm.ChallengeCount * mclm.SingleStake);
        textJ.text = "赢/输/剩 " + mclm.VictoryCount + "/" + mclm.FailCount + "/" + mclm.RemainCount;
        // The expiry text is set even when textK is hidden.
        textK.text = mclm.OverTime + "到期";
    }

    public void ClickPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            MyCreateDataResponse resultData= ApiManager.MyCreateData(userData.UserId, mclm.Id);
            if (resultData != null && resultData.Result)
            {
                // mcdr is assigned before OpenPanel because OpenPanel reads it.
                challengePanel.settlementPanel.mcdr = resultData;
                challengePanel.settlementPanel.OpenPanel();
            }
            else
            {
                challengePanel.umc.DisplayTips(resultData == null ? GameData.getText("386") : resultData.ErrorMsg, 0);
            }
        }
    }
}
