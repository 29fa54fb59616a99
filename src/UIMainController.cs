/*
 * Drives the start screen. It prepares saved settings on load, keeps the start and continue
 * buttons, game-mode choice, language icon and reminders in step with the saved UserData, and
 * hands over to the game scene. Unity runs Awake first, which calls DataConversion before reading
 * settings; OnEnable then refreshes the screen and uploads any pending challenge; Start runs last
 * and hides the play buttons for very large currency balances. Handlers re-read UserData through
 * GlobalManager.getUserData and write changes back with saveUserData. Starting a new game goes
 * through RecordRefreshTime, which throttles repeated starts.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// 开始界面控制器
/// </summary>
public class UIMainController : MonoBehaviour
{
    public UIController uic;
    public GameObject soundSprite;

    public GameObject musicSprite;

    public Button btn_Setting;

    public Button btn_Shop;

    public Button btn_Leaderboard;

    public Button btn_RandomADSThree;

    public Button btn_Manual;

    public Button startGamel;

    public Button continueGame;

    /// <summary>
    /// Filled from CurrencyGem in UMCRefreshData; NonSerialized keeps it out of Unity's saved scene
    /// data.
    /// </summary>
    [NonSerialized]
    public int diamondsNumber;

    public GameObject startScene;

    public GameObject gamegScene;

    public GameObject gamegContr;

    public GameObject enemyGem;

    public Transform cameraTranform;

    public ClickMethod cm;

    public Purchaser pc;

    public Tips tips;

    public Button AdvertisingAwardsButton;

    public ShopPanel sp;
    public GemstoneController gc;

    public Image backgroundPanel;

    public Image chineseIcon;

    public Image englishIcon;

    public Button rewardButton;
    public RewardPanel rp;

    public SetupPanel sep;

    public Text txtVersion;
    private DateTime expiredDate = new DateTime(2019, 8, 15);

    public SelfBuiltLabyrinthPanel sblp;

    public WelfarePanel welfarePanel;

    public CreateNamePanel cnp;

    public List<Sprite> gameModeIcons = new List<Sprite>();

    public Image choiceIcon;
    public Text choiceText;
    public Image cancelIcon;
    public Text cancelText;
    public Text gemModeTips;

    public BulletinBoardPanel bulletinBoardPanel;

    /// <summary>
    /// 新手实名验证
    /// </summary>
    public RealNameAuthenticationPanel realNameAuthenticationPanel;

    /// <summary>
    /// 挑战任务提示
    /// </summary>
    public ChallengeTipsPanel challengeTipsPanel;

    public Image reminderAchievement;

    /// <summary>
    /// 游戏模式选择
    /// </summary>
    /// <param name="GemMode"></param>
    public void gameModeChoice(int GemMode)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userdata = GlobalManager.getUserData();
        // Button value 1 stores GameMode 1 and value 2 stores GameMode 0. Any other value leaves
        // the mode unchanged but still saves.
        switch (GemMode)
        {
            case 1:
                userdata.GameMode = 1;
                gameModeChoiceDisplay(1);
                break;
            case 2:
                userdata.GameMode = 0;
                gameModeChoiceDisplay(0);
                break;
        }
        GlobalManager.saveUserData(userdata);
    }

    /// <summary>
    /// 游戏模式选择显示
    /// </summary>
    /// <param name="GemMode"></param>
    public void gameModeChoiceDisplay(int GemMode)
    {
        choiceIcon.gameObject.SetActive(true);
        cancelIcon.gameObject.SetActive(true);
        // Both icons are re-shown first because OnEnable hides them while a run can be resumed.
        // Mode 0 uses sprites 0 and 3 and mode 1 uses sprites 1 and 2, so gameModeIcons needs at
        // least four entries. Any other mode keeps the previous sprites and colours.
        switch (GemMode)
        {
            case 0:
                choiceIcon.sprite = gameModeIcons[0];
                cancelIcon.sprite = gameModeIcons[3];
                choiceText.color = new Color(1, 1, 1);
                cancelText.color = new Color(0.49019608f, 0.4627451f, 0.40784314f);
                break;
            case 1:
                choiceIcon.sprite = gameModeIcons[1];
                cancelIcon.sprite = gameModeIcons[2];
                cancelText.color = new Color(1, 1, 1);
                choiceText.color = new Color(0.49019608f, 0.4627451f, 0.40784314f);
                break;
        }
        // Tip text 375 is used only for mode 0; every other value gets 376.
        if (GemMode == 0)
        {
            gemModeTips.text = GameData.getText("375");
        }
        else
        {
            gemModeTips.text = GameData.getText("376");
        }
    }

    /// <summary>
    /// 数据转换
    /// </summary>
    private void DataConversion()
    {
        UserData userdata = GlobalManager.getUserData();
        // A stored version that differs from Consts.GAME_VERSION discards the saved progress, so
        // an old run cannot be continued. No save is made here.
        if (Consts.GAME_VERSION != userdata.VersionNumber)
        {
            userdata.progress = null;
            userdata.VersionNumber = Consts.GAME_VERSION;
        }
    }

    public static string loadingSceneName = "Main";

    public void OpenSBLPPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        sblp.gameObject.SetActive(true);
    }
    /// <summary>
    /// 跳转论坛
    /// </summary>
    public void JumpForum()
    {
        Application.OpenURL(string.Format("https://www.taptap.com/topic/9659862"));
    }
    /// <summary>
    /// 打开奖励钻石页面
    /// </summary>
    public void OpenRewardDiamondsPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        rp.gameObject.SetActive(true);
    }
    private void Awake()
    {
        // The version check runs before any setting is read, so later steps already see the
        // cleared progress.
        DataConversion();
        UserData User = GlobalManager.getUserData();
        sep.StartPictureQuality(User.GemPictureQuality);
        sep.StartLuminousEfficiency(User.ISLuminousEfficiency);
        // Copies the stored gem currency into gc.diamondsCoin, which Start later compares against
        // 1,000,000.
        gc.diamondsCoin = User.CurrencyGem;
        // IsLua 0 marks a first launch. The language is taken once from the system and the flag is
        // set to 1 and saved, so later launches keep the stored language.
        if (User.IsLua == 0)
        {
            User.Language = (int)LanguageUtils.GetSystemLanguage();
            User.IsLua = 1;
            GlobalManager.saveUserData(User);
        }
        // The welfare time must be fetched before RefreshTimeAchievements reads it.
        GlobalManager.welfareTime = ApiManager.AcquisitionTime();
        welfarePanel.RefreshTimeAchievements();
        BulletinBoard();
        GlobalManager.UpdateUserData();
    }

    /// <summary>
    /// 切换 中文 英语 图标
    /// </summary>
    /// <param name="language"></param>
    public void SwitchIcon(int language)
    {
        // Shows the icon of the language that is not current: Chinese shows the English icon and
        // English shows the Chinese one. Other values change neither icon.
        switch (language)
        {
            case (int)LanguageCategory.Chinese:
                chineseIcon.gameObject.SetActive(false);
                englishIcon.gameObject.SetActive(true);
                break;
            case (int)LanguageCategory.English:
                chineseIcon.gameObject.SetActive(true);
                englishIcon.gameObject.SetActive(false);break;
               
        }
    }


    /// <summary>
    /// isContinue-->开始&继续
    /// </summary>
    /// <param name="isContinue"></param>
    public void StartGamegScene(bool isContinue)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userdata = GlobalManager.getUserData();
        // Only a new game is throttled and resets state; continuing skips straight to the scene
        // switch.
        if (!isContinue)
        {
            // When the start is refused, RecordRefreshTime has already shown the wait tip, so this
            // method just returns.
            if (RecordRefreshTime(true))
            {
                // With no challenge, NoviceGemMode 0 and GameMode 1, the start is refused with tip
                // 378. RecordRefreshTime has already counted this attempt by then.
                if (userdata.ChallengeID == 0 && userdata.NoviceGemMode == 0 && userdata.GameMode == 1)
                {
                    DisplayTips(GameData.getText("378"));
                    return;
                }
                // Resets the run: gc.RestoreData(true), no resurrections used, a new start time,
                // ad status cleared and global data refreshed, then the save.
                gc.RestoreData(true);
                userdata.ResurrectionsNumber = 0;
                gc.RecordGameStartTime();
                HeadlinesAds.headlinesAds.GameADStatusZero();
                GlobalManager.RestartRefreshingData();
                GlobalManager.saveUserData(userdata);
            }
            else
            {
                return;
            }
            // The game-state values are named in Chinese; they are used as they stand.
            gc.gs = GemstoneController.GameState.开始;
        }
        else
        {
            gc.gs = GemstoneController.GameState.继续;
        }
        startScene.gameObject.SetActive(false);
        gamegScene.gameObject.SetActive(true);
        enemyGem.gameObject.SetActive(false);
        cm.isStartUI = false;
        // Tells GlobalManager whether saved progress should be loaded in the game scene.
        GlobalManager.isLoadProgress = isContinue;
        // A zero multiple is skipped, so the game-speed setting is reapplied only when one was
        // stored.
        if (GlobalManager.gameTimeMultiple != 0)
        {
            gc.uic.gameTimeMultiples = GlobalManager.gameTimeMultiple;
            gc.uic.GameSpeed();

        }
        gamegContr.gameObject.SetActive(true);
    }
    /// <summary>
    /// 记录刷新时间
    /// </summary>
    public bool RecordRefreshTime(bool isStart)
    {
        UserData userdata = GlobalManager.getUserData();
        // Starts are counted while each comes within 60 seconds of the previous one. Once the
        // count reaches 1000, starts are refused until 300 seconds have passed since the last
        // allowed start; the count then restarts at 1.
        if (userdata.RefreshTimes >= 1000)
        {
            double secondDifference = (DateTime.Now - userdata.RefreshTime).TotalSeconds;
            // This unblocking branch returns true without calling saveUserData.
            if (secondDifference >= 300)
            {
                userdata.RefreshTimes = 1;
                userdata.RefreshTime = DateTime.Now;
                return true;
            }
            // The remaining wait is shown as whole minutes and leftover seconds. For example, 130
            // seconds elapsed leaves 170, giving minutes 2 (170/60 truncated) and seconds 50 (170
            // % 60).
            string minutes = Math.Truncate(((300 - (float)secondDifference) / 60)).ToString("f0");
            int secondsLeft = 0;
            string seconds;
            secondsLeft = (int)(300 - secondDifference);
            secondsLeft = secondsLeft % 60;
            seconds = secondsLeft.ToString("f0");
            // isStart picks which screen shows the tip: this controller's own DisplayTips, or
            // gc.uic.DisplayTips.
            if (isStart)
            {
                DisplayTips(string.Format(GameData.getText("433"), minutes, seconds));
            }
            else
            {
                gc.uic.DisplayTips(string.Format(GameData.getText("433"), minutes, seconds));
            }
            return false;
        }
        // A gap of more than 60 seconds resets the count to 1, so the limit is reached only by a
        // continuous burst of starts.
        if ((DateTime.Now - userdata.RefreshTime).TotalSeconds <= 60)
        {
            userdata.RefreshTimes++;
        }
        else
        {
            userdata.RefreshTimes = 1;
        }
        // The time is stamped only on allowed starts. While a start is blocked the wait is
        // measured from the last allowed start.
        userdata.RefreshTime = DateTime.Now;
        GlobalManager.saveUserData(userdata);

        return true;
    }

    // Start is called before the first frame update
    private void Start()
    {
        AdvertisingAwardsButton.gameObject.SetActive(false);
        txtVersion.text = Consts.GAME_VERSION;
        UserData userdata = GlobalManager.getUserData();
        if (userdata != null && gc != null)
        {
            // Because Start runs after OnEnable, this hiding overrides the button UMCRefreshData
            // just enabled.
            if (userdata.CurrencyGem > 1000000 || gc.diamondsCoin > 1000000)
            {
                startGamel.gameObject.SetActive(false);
                continueGame.gameObject.SetActive(false);
            }
        }
        // Runs once, after the screen has been set up.
        realNameAuthenticationPanel.Certified();
    }

    public void ShowReminderAchievement()
    {
        UserData userdata = GlobalManager.getUserData();
        // The reminder shows while more achievements are finished than received.
        if (userdata.Achievementfinishs.Count > userdata.AchievementReceives.Count)
        {
            reminderAchievement.gameObject.SetActive(true);
        }
        else
        {
            reminderAchievement.gameObject.SetActive(false);
        }
    }
    void OnEnable()
    {
        // Sound and music objects are created only when none with their tag exists, so re-enabling
        // this screen does not duplicate them.
        if (GameObject.FindGameObjectWithTag("Sound") == null)
        {
            Instantiate(soundSprite);
        }
        if (GameObject.FindGameObjectWithTag("Music") == null)
        {
            Instantiate(musicSprite);
        }
        UMCRefreshData();
        UserData userdata = GlobalManager.getUserData();
        // IsMusic 0 means music is on. ChooseGround indexes cuttingAudios to pick the track.
        if (userdata.IsMusic == 0)
        {
            AudioUtils.playBackGroundMusic(ClickMethod.onlyClickMethod.cuttingAudios[userdata.ChooseGround]);
        }
        // Uses the same resumable-run test as UMCRefreshData; during a resumable run the mode
        // choice and its tip are hidden.
        if (userdata != null && userdata.progress != null && userdata.progress.wave > 0 && userdata.IsStart == 1)
        {
            gemModeTips.text = "";
            choiceIcon.gameObject.SetActive(false);
            cancelIcon.gameObject.SetActive(false);
        }
        else
        {
            gameModeChoiceDisplay(userdata.GameMode);
        }
        // A novice-mode player with an empty name is asked for one. The panel gets a callback that
        // does nothing and an empty string.
        if (userdata.NoviceGemMode == 1 && userdata.GemName == "")
        {
            cnp.OPenPanel(() => InvalidMethod(), "");
        }
        welfarePanel.RefreshDisplay();
        GlobalManager.saveUserData(userdata);
        // Runs after the save above, and saves again itself only when it changes a challenge
        // field.
        UploadChallenge();
    }
    private void InvalidMethod()
    {

    }

    /// <summary>
    /// 开始程序刷新
    /// </summary>
    public void UMCRefreshData()
    {
        ShowReminderAchievement();
        gc.DisplayGround();
        UserData userdata = GlobalManager.getUserData();
        // A run can be resumed only when progress exists, its wave is above 0 and IsStart is 1.
        // Exactly one of the continue and start buttons is left active, and progressState records
        // which.
        if (userdata != null && userdata.progress != null && userdata.progress.wave > 0 && userdata.IsStart == 1)
        {
            userdata.progressState = 1;
            continueGame.gameObject.SetActive(true);
            startGamel.gameObject.SetActive(false);
        }
        else
        {
            userdata.progressState = 0;
            continueGame.gameObject.SetActive(false);
            startGamel.gameObject.SetActive(true);
        }
        if (userdata != null)
        {
            diamondsNumber = userdata.CurrencyGem;
        }
        // Refreshes the language icon, payment data and settings text after the buttons are set.
        SwitchIcon(userdata.Language);

        pc.QuantityCallPayment();
        sep.RefreshLanguage(userdata.Language);
    }

    string delaystring = "";

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="s">显示信息</param>
    /// <param name="delay">延时时间</param>
    public void DisplayTips(string s, float delay = 0)
    {
        // A positive delay stores the text and schedules DisplayTipsDelay by name. Only one
        // pending text is kept, so a second delayed call before the first fires makes both show
        // the newer text.
        if (delay > 0)
        {
            delaystring = s;
            Invoke("DisplayTipsDelay", delay);
            return;
        }

        // Each tip is a fresh clone under this object. SetParent with false keeps its local layout
        // rather than its world position.
        Tips t = Instantiate(tips);
        t.transform.SetParent(transform, false);
        t.tips = s;
        t.isMove = true;
    }

    /// <summary>
    /// Invoke finds this method by its string name, so renaming it stops delayed tips from
    /// appearing.
    /// </summary>
    private void DisplayTipsDelay()
    {
        Tips t = Instantiate(tips);
        t.transform.SetParent(transform, false);
        t.tips = delaystring;
        t.isMove = true;
    }

    public void DisplayPanel(Image panel)
    {
        // Like the other panel handlers, plays click sound 5 before changing visibility.
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        panel.gameObject.SetActive(true);
    }
    public void ClosePanel(Image panel)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        panel.gameObject.SetActive(false);
    }

    public void AA(int a)
    {
        // Values 1 to 3 print a letter to the console; 0 and any other value do nothing.
        switch (a)
        {
            case 0:
                break;
            case 1:
                print("A");
                break;
            case 2:
                print("B");
                break;
            case 3:
                print("C");
                break;
        }
    }

    public void OpenPanel(GameObject panel)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        panel.SetActive(true);
    }

    public void OpenbackgroundPanel(bool isOpen)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        backgroundPanel.gameObject.SetActive(isOpen);
        // Opening plays track 8; closing restores the player's chosen track from ChooseGround.
        if (isOpen)
        {
            AudioUtils.playBackGroundMusic(ClickMethod.onlyClickMethod.cuttingAudios[8]);
        }
        else
        {
            UserData userdata = GlobalManager.getUserData();
            AudioUtils.playBackGroundMusic(ClickMethod.onlyClickMethod.cuttingAudios[userdata.ChooseGround]);
        }
    }

    public void BulletinBoard()
    {
        try
        {
            // The bulletin is fetched only when a panel is assigned and the system language is not
            // Chinese. Any exception from the fetch or display is swallowed, so Awake still
            // finishes.
            if (bulletinBoardPanel != null && LanguageUtils.GetSystemLanguage() != LanguageCategory.Chinese)
            {
                bulletinBoardPanel.nlrs = ApiManager.BulletinBoard(Consts.GAME_ID);
                bulletinBoardPanel.DisplayPanel();
            }
        }
        catch (Exception)
        {
            
        }
    }

    private void UploadChallenge()
    {
        UserData userdata = GlobalManager.getUserData();
        if (userdata != null)
        {
            // A pending challenge is uploaded with score 0 and cleared only when the result is
            // true. A null response keeps it for the next OnEnable.
            if (userdata.ChallengeID != 0)
            {
                if (ApiManager.UploadScore(userdata.UserId, userdata.ChallengeID, 0)?.Result == true)
                {
                    userdata.ChallengeID = 0;
                    GlobalManager.saveUserData(userdata);
                }
            }
            // A stored challenge type opens its tips panel once; it is then reset to 0 and saved
            // so the panel does not reopen.
            if (userdata.ChallengeType != 0)
            {
                challengeTipsPanel.OpenPanel(userdata.ChallengeType);
                userdata.ChallengeType = 0;
                GlobalManager.saveUserData(userdata);
            }
        }
    }
}
