/*
 * Fills and drives the defeat panel. InformationDisplay is called after wave and leng are set. It
 * picks a hint matched to how far the player got, works out the rank for the wave and updates the
 * leaderboard. It also raises the stored bests, unlocks shop groups and achievements, saves the
 * user data and starts the score uploads and the daily refresh. Button handlers close the panel,
 * reload the battle scene or share through WeChat, with a one-time gem reward for sharing.
 */
using DG.Tweening;
using RangerGame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FailureInterface : MonoBehaviour
{
    private List<string> tipsSet = new List<string>();
    /// <summary>
    /// Running totals of hints per TipsData group, in data order; they mark where each group's
    /// hints end inside the flattened tipsSet.
    /// </summary>
    private List<int> tipsLevels = new List<int>();
    public GemstoneController gc;
    public Image baseImage;
    public Text waveNovice;
    public Text waveTips;
    public Text waveNumber;
    public Text lengNumber;
    public Text militaryNumber;
    public Text reviveNumber;
    public Image evaluate;

    public WeChatShare wcs;
    public Button wcsButton;
    public Text wcsText;
    public Text gemName;
    public Text gemTips;
    [System.NonSerialized]
    public int wave;
    [System.NonSerialized]
    public int leng;
    [System.NonSerialized]
    public int militar;
    [System.NonSerialized]
    public int revive;

    private int rand;
    private int randColor;
    private string randString;
    /// <summary>
    /// Flattens every group's hints into one list and records cumulative counts; with groups of 5,
    /// 8 and 10 hints, tipsLevels becomes 5, 13, 23.
    /// </summary>
    private  void Obtain()
    {
        tipsSet.Clear();
        int allLenth = 0;
        var tipsAll = GameData.getAllData<TipsData>();
        for (int i = 0; i < tipsAll.Count; i++)
        {
            allLenth += tipsAll[i].Information.Length;
            for (int j = 0; j < tipsAll[i].Information.Length; j++)
            {
                tipsSet.Add(tipsAll[i].Information[j]);
            }
            tipsLevels.Add(allLenth);
        }
    }
 
    public void InformationDisplay()
    {
        // The hint list is built once, on the first display.
        if (tipsSet.Count == 0)
        {
            Obtain();
        }
        rand = 0;
        randColor = 0;
        // Later waves draw from a wider prefix of the flattened list, so easier groups stay
        // possible. At least three groups are needed, because tipsLevels[2] is read. With the
        // totals 5, 13, 23, wave 25 draws from 0 to 12.
        if (wave < 20)
        {
            rand = Random.Range(0, tipsLevels[0]);//简单提示
        }
        else if (wave < 40)
        {
            rand = Random.Range(0, tipsLevels[1]);
        }
        else if (wave >= 40)
        {
            rand = Random.Range(0, tipsLevels[2]);
        }
        
        // The colour follows the group the drawn index falls in; with the totals above, index 7
        // lies in the second group and gets colour 1.
        if (rand < tipsLevels[0])
        {
            randColor = 0;
        }
        else if (rand < tipsLevels[1])
        {
            randColor = 1;
        }
        else 
        {
            randColor = 2;
        }

        randString = Consts.TIPS_COLOR[randColor] + GameData.getText("340");
        randString = randString + tipsSet[rand] +"</color>";
        gemTips.text = randString;

        List<RankInformationData> ranks = GameData.getAllData<RankInformationData>();
        //查找玩家称号
        UserData userData = GlobalManager.getUserData();
        RankInformationData rank = ranks[0];
        // The last rank in list order whose Range is at most wave wins, so ascending ranges give
        // the highest reached; ranks[0] is kept when none match. With ranges 0, 20 and 40, wave 35
        // gets the second rank.
        foreach (var item in ranks)
        {
            if (wave >= item.Range)
            {
                rank = item;
            }
        }

        // The badge shows when there is no stored record or the first stored record has a lower
        // wave; this check runs before UpdateRecords adds the current run.
        if (userData.RecordS.Count == 0 || userData.RecordS[0].rexordWave < wave)
        {
            evaluate.gameObject.SetActive(true);
        }
        else
        {
            evaluate.gameObject.SetActive(false);
        }
        //刷新排行榜
        gc.rp.UpdateRecords(System.DateTime.Now.ToString("yyyy:MM:dd"), wave);
        waveNumber.text = wave.ToString() +GameData.getText("270");
        lengNumber.text = leng.ToString();
        militaryNumber.text = rank.Appellation;

        // The stored rank only ever rises; a weaker run never lowers it.
        if (userData.Military < rank.ID)
        {
            userData.Military = rank.ID;
        }

        reviveNumber.text = rank.Evaluate;
        if (wave > 10)//失败广告闪避
        {
            userData.NumberPassesAds++;
        }
        //解锁商店防具组
        if (wave >= 30 && !userData.PurchaseGroud.Contains(2))
        {
            userData.PurchaseGroud.Add(2);
        }
        if (wave >= 50 && !userData.PurchaseGroud.Contains(3))
        {
            userData.PurchaseGroud.Add(3);
        }
        AchievementCompletionJudgment(wave);

        if (userData.WeChatShare == 0)
        {
            wcsText.text = GameData.getText("273");
        }
        else 
        {
            wcsText.text = GameData.getText("280");
        }
        if (userData.GemName != "")
        {
            gemName.text = GameData.getText("274") + "<color=#FD5B39>" + userData.GemName + "</color>";
        }
        else 
        {
            gemName.text = "";
        }

        // CustomsCount, WaveMax and MazeMax are only raised, never lowered. MazeMax takes gc.leng
        // rather than this panel's leng field.
        if (userData.CustomsCount < wave)
        {
            userData.CustomsCount = wave;
        }
        if (userData.WaveMax < wave)
        {
            userData.WaveMax = wave;
        }
        if (userData.MazeMax < gc.leng)
        {
            userData.MazeMax = gc.leng;
        }
        //完成新手模式
        if (userData.GameMode == 0 && wave >= 30)
        {
            userData.NoviceGemMode = 1;
        }
        // The challenge score is submitted before the save below, and the challenge ID is cleared
        // only on confirmed success.
        UploadChallenge(wave);
        GlobalManager.saveUserData(userData);

        // A finished novice run (mode 0, wave 30 or more) swaps the wave texts for the novice
        // message. Score upload is only started when GameMode is 1.
        if (wave >= 30 && userData.GameMode == 0)
        {
            waveNovice.gameObject.SetActive(true);
            waveTips.gameObject.SetActive(false);
            waveNumber.gameObject.SetActive(false);
        }
        else 
        {
            waveNovice.gameObject.SetActive(false);
            waveTips.gameObject.SetActive(true);
            waveNumber.gameObject.SetActive(true);
            if(userData.GameMode == 1)
                StartCoroutine("Upload");
        }
        StartCoroutine("RefreshTime");
    }
    IEnumerator Upload()
    {
        UserData userData = GlobalManager.getUserData();
        // Only a normal match uploads. Both leaderboard entries, waves and maze length, are
        // skipped while the player has no GemName.
        switch (GlobalManager.gameMode)
        {
            case GameMode.Normal://正常对局
                //如果称号为空则不进行上传
                if (userData.GemName != "")
                {
                    GlobalManager.recordData(userData.UserId, Consts.RANK_WAVE, wave);
                }
                if (userData.GemName != "")
                {
                    GlobalManager.recordData(userData.UserId, Consts.RANK_MAZE, gc.leng);
                }
                break;
            case GameMode.Match:

                break;
            case GameMode.Sports:

                break;
        }
        yield return null;
    }

    IEnumerator RefreshTime()
    {
        //每天刷新
        int today = System.Convert.ToInt32(System.DateTime.Now.ToString("yyyyMMdd"));
        if (GlobalManager.welfareTime < today)
        {
           
            var user = GlobalManager.getUserData();
            // The stored day is replaced with the value from ApiManager.AcquisitionTime, so the
            // refresh runs once until that stored day falls behind again.
            GlobalManager.welfareTime = ApiManager.AcquisitionTime();
            gc.umc.welfarePanel.RefreshTimeAchievements();
            //刷新游戏轮数
            AchievementCompletionJudgment(wave);
            if (user.CustomsCount < wave)
            {
                user.CustomsCount = wave;
            }
            GlobalManager.saveUserData(user);
        }
        yield return null;
    }
    void OnEnable()
    {
        gc.cm.prohibitZoomLens = true;//禁止缩放视角

        // The punch tween wobbles the panel scale, and the completion callback resets it to
        // exactly one, so repeated openings do not drift in size.
        baseImage.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0), 0.5f, 3, 1).OnComplete(() =>
        {
            baseImage.transform.localScale = Vector3.one;
        });

        // The share button appears only when the WeChat-installed flag is set.
        wcsButton.gameObject.SetActive(GlobalManager.judgingInstallationWechat);
    }
    /// <summary>
    /// Collects every achievement whose threshold is at most wave, then adds those not yet
    /// finished, so repeated calls add nothing twice. It does not save; both callers save user data
    /// afterwards.
    /// </summary>
    public void AchievementCompletionJudgment(int wave) 
    {
        var achievements = GameData.getAllData<AchievementData>();
        UserData userData = GlobalManager.getUserData();
        List<int> achievementids = new List<int>();
        foreach (var item in achievements)
        {
            if (item.Achievement <= wave)
            {
                achievementids.Add(item.ID);
            }
        }
        foreach (var item in achievementids)
        {
            if (!userData.Achievementfinishs.Contains(item))
            {
                userData.Achievementfinishs.Add(item);
            }
        }
    }

    public void ClosPanel() 
    {
        gc.cm.prohibitZoomLens = false;//恢复视角
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//音效
        gameObject.SetActive(false);
    }
    public void ShareInformation()
    {
    }

    public void ReturnMenu() 
    {
        // Both buttons restore normal time speed before reloading BattleScene2, so the new scene
        // does not start with a changed timeScale.
        Time.timeScale = 1;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//音效
        GlobalManager.loadSceneLoading("BattleScene2");
        
    }
    public void StartAgain() 
    {
        Time.timeScale = 1;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//音效
        GlobalManager.loadSceneLoading("BattleScene2");
    }
    public void WeChatShare() 
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//音效
        gc.uic.SharingDownloadPanel.gameObject.SetActive(true);
        // iOS and Android call their own share methods; other platforms share nothing.
        switch (Application.platform)
        {
            case RuntimePlatform.IPhonePlayer:
                wcs.OnShareButtonClickIOS();
                break;
            case RuntimePlatform.Android:
                wcs.OnShareButtonClickAndroid(2);
                break;
            case RuntimePlatform.WindowsPlayer:
                break;
        }
        UserData userData = GlobalManager.getUserData();
        // The 20-gem reward is granted on the first press only. The flag is set to 1 and saved, so
        // later presses just open sharing.
        if (userData.WeChatShare == 0)
        {
            GemDataUser.gemDataUser.DiamondsCoinDisPlay(20);
            gc.uic.DisplayTips("+20", 2f);
            userData.WeChatShare = 1;
            wcsText.text = GameData.getText("280");
            GlobalManager.saveUserData(userData);
        }

    }

    /// <summary>
    /// 失败后提交挑战数据
    /// </summary>
    /// <param name="score"></param>
    private void UploadChallenge(int score)
    {
        

        UserData userData = GlobalManager.getUserData();
        // A ChallengeID of 0 means no challenge is pending.
        if (userData != null && userData.ChallengeID != 0)
        {
            // A null result from UploadScore counts as failure through the null-conditional, which
            // leaves the ID set so a later defeat submits again.
            if (ApiManager.UploadScore(userData.UserId, userData.ChallengeID, score)?.Result == true)
            {
                userData.ChallengeID = 0;
                GlobalManager.saveUserData(userData);
            }
        }
    }
}
