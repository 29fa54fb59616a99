/*
 * Settlement screen for a challenge the player created: shows the creator's score, the settle
 * count and one text line per participant with name and score. ClickPanel calls Settle, credits
 * the stakes plus the settle count to the display, hides itself and reloads the created tab.
 */
using Communication;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndSettlementPanel : MonoBehaviour
{
    public Text textA;
    public Text textB;
    public Text textP;
    public Transform content;
    public ChallengePanel challengePanel;
    public MyCreateDataResponse mcdr;

    List<Text> texts = new List<Text>();

    public void OpenPanel()
    {
        gameObject.SetActive(true);
        // Entries from an earlier opening are destroyed so they don't pile up.
        foreach (Text oldText in texts)
        {
            Destroy(oldText.gameObject);
        }
        texts.Clear();
        // mcdr must be assigned before OpenPanel; it is read here.
        textA.text = mcdr.CreaterScore + "";
        textB.text = mcdr.SettleCount + "";
        // 创建排行榜单
        if (mcdr != null && mcdr.List != null)
        {
            foreach (var item in mcdr.List)
            {
                Text text = Instantiate(textP);
                // 添加对象并调整位置
                text.transform.SetParent(content.transform, false);
                text.text = item.Name + "  " + item.Score;
                texts.Add(text);
            }
            // 8 units of padding plus 27 per entry, e.g. 10 entries give 278.
            content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 8 + (texts.Count * 27));
        }
    }

    public void ClickPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            SettleResponse resultData = ApiManager.Settle(userData.UserId, mcdr.Id);
            if (resultData != null && resultData.Result)
            {
                // Credited leaves are SingleStake × ChallengeCount + SettleCount, e.g. 1000 × 5 +
                // 2000 = 7000.
                int greenLeaves = resultData.SingleStake * resultData.ChallengeCount + resultData.SettleCount;
                //显示绿叶
                GemDataUser.gemDataUser.GreenLeafCoinDisPlay(greenLeaves);
                gameObject.SetActive(false);
                challengePanel.challenge.SwichList(1);
            }
            else
            {
                challengePanel.umc.DisplayTips(resultData == null ? GameData.getText("386") : resultData.ErrorMsg, 0);
            }
        }
    }
}
