/*
 * Form for creating a challenge: number of people, per-person stake, optional password, level
 * limit and duration. Button handlers keep peopleN, limitN and timeN and swap highlight sprites;
 * TipsDisplay puts help text from tipss into the shared popup. RecordingChallenges validates the
 * inputs, checks the balance against the total stake and calls CreateChallenge with the user's
 * WaveMax. On success it deducts the total from the display, saves ChallengeID with ChallengeType
 * 1 and GameMode 1, closes the panel and starts the game scene.
 */
using Communication;
using UnityEngine;
using UnityEngine.UI;

public class Establish : MonoBehaviour
{
    public InputField people;
    public InputField ticket;
    public InputField password;

    /// <summary>
    /// 限制与我同水平的选项
    /// </summary>
    public Image[] limits;
    /// <summary>
    /// 限制时间选项
    /// </summary>
    public Image[] times;
    /// <summary>
    /// 选项图片
    /// </summary>
    public Sprite[] limitSs;
    /// <summary>
    /// 水平限制
    /// </summary>
    int limitN;
    /// <summary>
    /// 时间限制类型
    /// </summary>
    int timeN;
    // 人数
    int peopleN = 1;
    // 绿叶
    int ticketN = 100;

    public ChallengePanel challengePanel;
    /// <summary>
    /// Help texts picked by TipsDisplay; its id must be 0 to 5.
    /// </summary>
    private string[] tipss = {
        "设定总共多少人可以参加我的挑战。人数越多，需要锁定的绿叶越多。",
        "设定每个挑战者需要投入的绿叶数量。不得低于1000绿叶。",
        "设置密码：只有输入正确密码才能参加我的挑战。不设置密码，任何人都可参加。",
        "水平不限：任何水平玩家均可参加我的挑战；与我同水平：玩家最高得分与我的最高得分差距小于15%。",
        "三天：未完成的挑战三天后过期，过期后可以结算绿叶；七天：未完成的挑战最长七天后过期，过期后可以结算绿叶。",
        "投入绿叶，录制投篮分数。对手参加你的挑战，如果投篮得分比你高，则你输掉投入绿叶；如果得分比你低，则赢取对方的投入绿叶。"
        };

    /// <summary>
    /// 修改人数
    /// </summary>
    public void NumberModification(bool increase)  
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // peopleN never drops below 1 here and has no upper bound; the input field is rewritten to
        // match.
        if (increase)
        {
            peopleN += 1;
        }
        else
        {
            peopleN -= 1;
            if (peopleN <= 0)
            {
                peopleN = 1;
            }
        }
        people.text = peopleN + "";
    }

    public void HorizontalLimitSwitching(int id)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        limitN = id;
        foreach (var item in limits)
        {
            item.sprite = limitSs[0];
        }
        // limits and times share limitSs: [0] is unselected and [1] selected. id must index
        // limits.
        limits[id].sprite = limitSs[1];
    }

    public void TimeLimitSwitching(int id)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        timeN = id;
        foreach (var item in times)
        {
            item.sprite = limitSs[0];
        }
        times[id].sprite = limitSs[1];
    }

    /// <summary>
    /// 提示显示
    /// </summary>
    public void TipsDisplay(int id)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        challengePanel.tips.text = tipss[id];
        challengePanel.gobD.SetActive(true);
    }

    public void RecordingChallenges()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // An empty field keeps the current peopleN (1 at start); text that isn't a whole number,
        // or is below 1, is rejected.
        if (!string.IsNullOrEmpty(people.text))
        {
            if (!int.TryParse(people.text, out peopleN) || peopleN < 1)
            {
                challengePanel.umc.DisplayTips("人数不能小于0！", 0);
                return;
            }
        }
        if (!string.IsNullOrEmpty(ticket.text))
        {
            // An empty field keeps ticketN (100 at start); the minimum is 100.
            if (!int.TryParse(ticket.text, out ticketN) || ticketN < 100)
            {
                challengePanel.umc.DisplayTips("绿叶最少100！", 0);
                return;
            }
        }
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            // Multiplied as long so large inputs fit: 100000 × 30000 = 3,000,000,000, beyond the
            // int range.
            long totalStake = (long)ticketN * peopleN;
            if (userData.CurrencyBone < totalStake)
            {
                challengePanel.umc.DisplayTips("绿叶不足！", 0);
                return;
            }
            int timeDays;
            // timeN 0 means three days; any other value means seven.
            if (timeN == 0)
            {
                timeDays = 3;
            }
            else
            {
                timeDays = 7;
            }
            // The password text goes as typed; rows treat an empty password as none.
            ChallengeResponse resultData= ApiManager.CreateChallenge(userData.UserId, peopleN, ticketN, password.text, limitN, timeDays, userData.WaveMax);
            if (resultData != null && resultData.Result)
            {
                // 显示绿叶
                GemDataUser.gemDataUser.GreenLeafCoinDisPlay((int)-totalStake);
                // 记录挑战ID
                userData.ChallengeID = resultData.Id;
                userData.ChallengeType = 1;
                // 游戏模式
                userData.GameMode = 1;
                
                GlobalManager.saveUserData(userData);
                challengePanel.ClosePanel();
                challengePanel.umc.StartGamegScene(false);
            }else
            {
                challengePanel.umc.DisplayTips(resultData == null ? GameData.getText("386") : resultData.ErrorMsg, 0);
            }
        }
    }
}
