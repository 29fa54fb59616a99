/*
 * Drives the in-battle settings panel. Opening it blocks camera zoom and syncs its toggles from
 * saved UserData. Its buttons restart or end the run, return to the menu, change language, audio
 * and display options, or start sharing. Most option handlers load UserData, flip a 0/1 field,
 * update an icon and GemstoneController or GlobalManager, then save. ClossPanel, SwitchLanguage
 * and WeChatShare set gc.cm.prohibitZoomLens back to false, while RotatingLens hides the panel
 * without doing so.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BtattleSetPanel : MonoBehaviour
{
    public UIController uic;
    public GemstoneController gc;
    public Image musicIsOpen;
    public Image musicIsShut;
    public Image soundIsOped;
    public Image soundIsShut;
    public EnemyWave ew;
    public Button endButton;
    public Button wcsButton;

    public Image languagePanel;

    public Text languageText;
    public Image choiceInfoIcon;
    public Image choiceScreIcon;

    public Image lowerLeftQuarter;
    public Image gemInformation;
    public Image disoalyNameIcon;
    public Image StatisticalInformationIcon;
    public Image StatisticalInformationPanel;

    public Image GuidancePresuppositionIcon;

    //分享微信游戏
    public WeChatShare wcs;


    public Image DeathPauseDisplayIcon;
    public Image GemsTheWallDisPlayIcon;
    public Image GemTextPromptIcon;



    #region 窗口操作
    //点击保存当前的视角
    public void PreservationPerspective()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        // Persists the camera's current fixed-angle record and size in the saved data, then
        // confirms with tip text 237.
        UserData userData = GlobalManager.getUserData();
        userData.VisualAngle = uic.fixedAngleOfViewRecord;
        userData.CameraSize = uic.cm.size;
        GlobalManager.saveUserData(userData);
        uic.DisplayTips(GameData.getText("237"), 0);
    }

    /// <summary>
    /// Runs each time the panel is shown, so the toggle icons and language label reflect the saved
    /// data rather than what was last displayed.
    /// </summary>
    private void OnEnable()
    {
        //初始化音乐和声音按钮
        MusicSwitchDisplay(); 
        SoundSwitchDisplay();

        //设置页关闭镜头拉升
        gc.cm.prohibitZoomLens = true;

        #region 更换语言按钮的显示文本
        // Language codes 0, 1 and 2 map to the English, Simplified Chinese and Traditional Chinese
        // labels. Any other code leaves the label as it was.
        switch (GlobalManager.getUserData().Language)
        {
            // English
            case 0:
                languageText.text = "English";
                break;
            // 简体中文
            case 1:
                languageText.text = "简体中文";
                break;
            // 繁體中文
            case 2:
                languageText.text = "繁體中文";
                break;
        }
        #endregion
        #region 控制结束按钮出现显示时间
        // The end button appears only while the game is not over and is past wave 10. For example,
        // wave 10 hides it and wave 11 shows it.
        if (gc.gs == GemstoneController.GameState.结束 || gc.wave <= 10)
        {
            endButton.gameObject.SetActive(false);
        }
        else
        {
            endButton.gameObject.SetActive(true);
        }
        #endregion
        #region 微信打开需要开放
        //是否开启微信
        wcsButton.gameObject.SetActive(GlobalManager.judgingInstallationWechat);
        #endregion
    }

    //重新开始挑战
    public void RestartStart()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        //判断奖励
        bool isOpen = gc.umc.RecordRefreshTime(false);
        if (isOpen)
        {
            //判断限制时间
            if (gc.wave >= 10)
            {
                // From wave 10 onward a restart needs confirmation with text 355, and cancelling
                // leaves the panel open. Below wave 10 it restarts at once. In both cases the
                // panel closes after the reset.
                TipsUtils.ShowConifrmPanel(GameData.getText("355"), () =>
                {
                    RestartStartInit();
                    ClossPanel();
                }, () =>
                {
                }, true);
                return;
            }
            else
            {
                RestartStartInit();
                ClossPanel();
            }
        }
    }
    /// <summary>
    /// 重新开始初始化
    /// </summary>
    private void RestartStartInit()
    {
        //记录游戏速度
        GlobalManager.gameTimeMultiple = GameTimeMultiple();
        //清除新手指引提示
        GlobalManager.noviceGestureGuideCount = 0;
        // The speed code is taken from the current uic.gameTimeMultiples and the novice gesture
        // count is cleared before global data is refreshed.
        GlobalManager.RestartRefreshingData();
        //重置数据
        gc.gs = GemstoneController.GameState.结束;
        // The game is put into the ended state before GameUpdate and RestoreData(false). The wave
        // is then respawned and the start time recorded, and the started state is set last.
        gc.GameUpdate();
        gc.RestoreData(false);

        //重新刷新怪物
        ew.Military();

        gc.RecordGameStartTime();
        gc.gs = GemstoneController.GameState.开始;
        //刷新页面数据
        uic.startScene.UMCRefreshData();
        uic.gamegScene.UICRefreshData();
        uic.gamegContr.GCRefreshData();

        uic.enemyGem.gameObject.SetActive(false);
        //游戏速度还原
        if (GlobalManager.gameTimeMultiple != 0)
        {
            // A stored code of 0 means the previous speed was not 1, 2, 4 or 8, and then no speed
            // is reapplied. Example: running at 4 stores 2, so gameTimeMultiples becomes 2 before
            // GameSpeed is called.
            gc.uic.gameTimeMultiples = GlobalManager.gameTimeMultiple;
            gc.uic.GameSpeed();
        }
        //游戏重新开始时候归0
        HeadlinesAds.headlinesAds.GameADStatusZero();
    }

    //返回主菜单
    public void ReturnMenu()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        // Shows the start scene objects and hides the battle ones, then moves the camera to fixed
        // angle 4 with size 54.
        uic.startScene.gameObject.SetActive(true);
        uic.gamegScene.gameObject.SetActive(false);
        uic.gamegContr.gameObject.SetActive(false);
        uic.enemyGem.gameObject.SetActive(true);

        //镜头调整  
        uic.isFixedAngleOfView = 4;
        uic.DefinitePerspective();
        uic.cm.size = 54;

        //重置游戏速度
        gc.gs = GemstoneController.GameState.结束;
        // Uses the same reset as a restart, but RestoreData gets true. No start time or started
        // state follows, so the game stays ended after ew.Military respawns.
        gc.GameUpdate();
        gc.RestoreData(true);

        //重新刷新怪物
        ew.Military();

        //控制游戏速度

        GlobalManager.gameTimeMultiple = GameTimeMultiple();
        // The current speed is saved to GlobalManager first, then the menu runs at
        // gameTimeMultiples 8.
        uic.gameTimeMultiples = 8;
        uic.GameSpeed();

    }

    /// <summary>
    /// 游戏速度转化
    /// </summary>
    /// <returns></returns>
    private int GameTimeMultiple()
    {
        // Maps the current speed multiple to a stored code: 1 gives 8, 2 gives 1, 4 gives 2 and 8
        // gives 4. Any other value returns 0, which RestartStartInit treats as nothing to restore.
        int value = 0;

        switch (gc.uic.gameTimeMultiples)
        {
            case 1:
                value = 8;
                break;
            case 2:
                value = 1;
                break;
            case 4:
                value = 2;
                break;
            case 8:
                value = 4;
                break;
        }


        return value;
    }


    //关闭当前窗口
    public void ClossPanel()
    {
        // Re-enables the camera zoom that OnEnable blocked, before hiding the panel.
        gc.cm.prohibitZoomLens = false;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
    }

    //重新开始游戏
    public void ReStartGame()
    {
        // Time.timeScale carries over across scene loads, so it is reset to 1 before BattleScene2
        // is loaded.
        Time.timeScale = 1f;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        GlobalManager.loadSceneLoading("BattleScene2");
    }
    #endregion


    #region 功能按钮方法

    //点击旋转镜头
    public void RotatingLens(GameObject gb)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Opens the given rotation panel with its baseMap and hides this panel without calling
        // ClossPanel, so prohibitZoomLens stays true while rotating.
        gb.SetActive(true);
        RotatingLensPanel rlp = gb.GetComponent<RotatingLensPanel>();
        rlp.baseMap.gameObject.SetActive(true);
        gameObject.SetActive(false);
        ClickMethod.onlyClickMethod.isRotatingLens = true;

    }
    /// <summary>
    /// 音乐开关
    /// </summary>
    public void MusicSwitch()
    {

        UserData userData = GlobalManager.getUserData();
        // IsMusic 0 means music is on. A value of 0 turns music off and stops the track. A value
        // of 1 turns it on and plays cuttingAudios at index ChooseGround. Other values change
        // nothing but are still saved.
        switch (userData.IsMusic)
        {
            case 0:
                musicIsOpen.gameObject.SetActive(false);
                musicIsShut.gameObject.SetActive(true);
                userData.IsMusic = 1;
                AudioUtils.stopBackGroundMusic();
                break;
            case 1:
                musicIsOpen.gameObject.SetActive(true);
                musicIsShut.gameObject.SetActive(false);
                userData.IsMusic = 0;
                AudioUtils.playBackGroundMusic(ClickMethod.onlyClickMethod.cuttingAudios[userData.ChooseGround]);
                break;
        }
        GlobalManager.saveUserData(userData);

    }
    /// <summary>
    /// 显示音乐开关
    /// </summary>
    public void MusicSwitchDisplay()
    {
        // Shows the same icon pairing that MusicSwitch sets, without changing or saving anything.
        switch (GlobalManager.getUserData().IsMusic)
        {
            case 0:
                musicIsOpen.gameObject.SetActive(true);
                musicIsShut.gameObject.SetActive(false);
                break;
            case 1:
                musicIsOpen.gameObject.SetActive(false);
                musicIsShut.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 声音开关
    /// </summary>
    public void SoundSwitch()
    {

        UserData userData = GlobalManager.getUserData();
        // Uses the same 0-is-on scheme as music. The click sound is requested only when switching
        // sound on, and it is requested before IsSound is set to 0.
        switch (userData.IsSound)
        {
            case 0:
                soundIsOped.gameObject.SetActive(false);
                soundIsShut.gameObject.SetActive(true);
                userData.IsSound = 1;
                break;
            case 1:
                soundIsOped.gameObject.SetActive(true);
                soundIsShut.gameObject.SetActive(false);
                AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                userData.IsSound = 0;
                break;
        }
        GlobalManager.saveUserData(userData);

    }

    /// <summary>
    /// 显示声音开关
    /// </summary>
    public void SoundSwitchDisplay()
    {
        // Values other than 0 or 1 leave both sound icons as they were.
        switch (GlobalManager.getUserData().IsSound)
        {
            case 0:
                soundIsOped.gameObject.SetActive(true);
                soundIsShut.gameObject.SetActive(false);
                break;
            case 1:
                soundIsOped.gameObject.SetActive(false);
                soundIsShut.gameObject.SetActive(true);
                break;
        }
    }


    //更换语言功能
    /// <summary>
    /// 打开语言选择
    /// </summary>
    public void OpenLanguageSwicth()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        languagePanel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭语言选择
    /// </summary>
    public void ClosLanguageSwicth()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        languagePanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 切换语言
    /// </summary>
    /// <param name="value"></param>
    public void SwitchLanguage(int value)
    {

        //记录
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // The value is stored both in the saved data and as GlobalManager.language, cast to a
        // LanguageCategory code.
        userData.Language = value;
        GlobalManager.language = (LanguageCategory)value;
        // Dropping dicTextData and clearing dataCache empties the text caches before any label
        // reloads.
        GameData.dicTextData = null;
        GameData.dataCache.Clear();
        GlobalManager.saveUserData(userData);
        //刷新多语言文本
        I18NText[] txts = GameObject.FindObjectsOfType<I18NText>();
        if (txts != null && txts.Length > 0)
        {
            for (int i = 0; i < txts.Length; i++)
            {
                txts[i].Reset();
            }

        }
        //关闭当前面板
        gc.cm.prohibitZoomLens = false;
        gameObject.SetActive(false);
        languagePanel.gameObject.SetActive(false);

    }

    /// <summary>
    /// 宝石详细信息显示
    /// </summary>
    public void GemInformationDisplay()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // The toggle reads gc.gemInformationDisplay rather than the saved field. It then sets the
        // saved data, the check icon, the controller flag and the uic.sidp panel together.
        if (gc.gemInformationDisplay)
        {
            userData.GemInformationDisplay = 0;
            choiceInfoIcon.gameObject.SetActive(false);
            gc.gemInformationDisplay = false;
            uic.sidp.gameObject.SetActive(false);
        }
        else
        {
            userData.GemInformationDisplay = 1;
            choiceInfoIcon.gameObject.SetActive(true);
            gc.gemInformationDisplay = true;
            uic.sidp.gameObject.SetActive(true);
        }
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 保留宝石屏显示
    /// </summary>
    public void RetainingScreenDisplay()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        // When on, the lower-left quarter moves from x 75 to 120 and the gem information from x
        // 250 to 290, with y unchanged. Turning it off restores 75 and 250.
        if (gc.retainingScreenDisplay)
        {
            userData.RetainingScreenDisplay = 0;
            choiceScreIcon.gameObject.SetActive(false);
            gc.retainingScreenDisplay = false;
            lowerLeftQuarter.GetComponent<RectTransform>().anchoredPosition = new Vector2(75, 80);
            gemInformation.GetComponent<RectTransform>().anchoredPosition = new Vector2(250, -380);
        }
        else
        {
            userData.RetainingScreenDisplay = 1;
            choiceScreIcon.gameObject.SetActive(true);
            gc.retainingScreenDisplay = true;

            lowerLeftQuarter.GetComponent<RectTransform>().anchoredPosition = new Vector2(120, 80);
            gemInformation.GetComponent<RectTransform>().anchoredPosition = new Vector2(290, -380);
        }
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 显示宝石名字选项
    /// </summary>
    public void DisplayGemstoneName()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();

        // A value of 0 means names are hidden. It switches to shown and calls
        // gc.DisplayGemName(true), and a value of 1 does the reverse.
        switch (userData.DoesGemstoneNameAppear)
        { 
            //不显示
            case 0:
                disoalyNameIcon.gameObject.SetActive(true);
                gc.doesGemstoneNameAppear = true;
                gc.DisplayGemName(true);
                userData.DoesGemstoneNameAppear = 1;
                break;
            //显示
            case 1:
                disoalyNameIcon.gameObject.SetActive(false);
                gc.doesGemstoneNameAppear = false;
                gc.DisplayGemName(false);
                userData.DoesGemstoneNameAppear = 0;
                break;
        
        }
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 显示统计信息
    /// </summary>
    public void StatisticalInformation()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();
        
        // Any value other than 1 counts as off, so such a value switches the statistics icon and
        // panel on.
        if (userData.StatisticalInformation == 1)
        {
            userData.StatisticalInformation = 0;
            StatisticalInformationIcon.gameObject.SetActive(false);
            StatisticalInformationPanel.gameObject.SetActive(false);
        }
        else
        {
            userData.StatisticalInformation = 1;
            StatisticalInformationIcon.gameObject.SetActive(true);
            StatisticalInformationPanel.gameObject.SetActive(true);
        }

        GlobalManager.saveUserData(userData);
    }
    /// <summary>
    /// 显示宝石引导预设
    /// </summary>
    public void GuidancePresupposition()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();

        // Turning the preset off also calls gc.GuidancePreset(null). Turning it on only sets the
        // flag and the icon.
        if (userData.GuidancePresupposition == 1)
        {
            userData.GuidancePresupposition = 0;
            gc.GuidancePreset(null);
            GuidancePresuppositionIcon.gameObject.SetActive(false);
        }
        else
        {
            userData.GuidancePresupposition = 1;
            GuidancePresuppositionIcon.gameObject.SetActive(true);
        }

        GlobalManager.saveUserData(userData);
    }

    //强制退出结算本局，没到保底没打钱
    public void ForcedEndGame()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        //判断波数
        if (gc.wave >= 10)
        {
            // From wave 10 onward the forced settlement needs confirmation with text 341. Before
            // that it settles at once.
            TipsUtils.ShowConifrmPanel(GameData.getText("341"), () =>
            {
                GemSettlement();
                return;
            }, () =>
            {
                return;
            }, true);
        }
        else
        {
            GemSettlement();
        }

    }
    /// <summary>
    /// 宝石结算
    /// </summary>
    void GemSettlement()
    {
        // Settlement runs on the controller before the panel closes and zoom is re-enabled.
        gc.GemSettlement();
        ClossPanel();
    }
    #endregion


    //分享功能
    public void WeChatShare()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        uic.SharingDownloadPanel.gameObject.SetActive(true);
        // Only iPhone and Android start a share, with Android passing 2. The Windows editor and
        // any other platform just show the download panel and close.
        switch (Application.platform)
        {
            //iso平台
            case RuntimePlatform.IPhonePlayer:
                wcs.OnShareButtonClickIOS();
                break;
            //安卓平台
            case RuntimePlatform.Android:
                wcs.OnShareButtonClickAndroid(2);
                break;
            //电脑测试，不分享
            case RuntimePlatform.WindowsEditor:
                break;
        }
        gc.cm.prohibitZoomLens = false;
        gameObject.SetActive(false);
    }



    //死亡暂停（影响以后战斗）
    public void DeathPauseDisplay()
    {

        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();

        // The saved flag and GlobalManager.seathPause are always set to the same value. Any value
        // other than 1 counts as off.
        if (userData.DeathPause == 1)
        {
            userData.DeathPause = 0;
            GlobalManager.seathPause = 0;
            DeathPauseDisplayIcon.gameObject.SetActive(false);
        }
        else
        {
            userData.DeathPause = 1;
            GlobalManager.seathPause = 1;
            DeathPauseDisplayIcon.gameObject.SetActive(true);
        }
        GlobalManager.saveUserData(userData);


    }

    /// <summary>
    /// 宝石墙
    /// </summary>
    public void GemsTheWallDisPlay()
    {

        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();

        // Uses the same pairing of saved flag and global value, here with
        // GlobalManager.gemsTheWall.
        if (userData.GemsTheWall == 1)
        {
            userData.GemsTheWall = 0;
            GlobalManager.gemsTheWall = 0;
            GemsTheWallDisPlayIcon.gameObject.SetActive(false);
        }
        else
        {
            userData.GemsTheWall = 1;
            GlobalManager.gemsTheWall = 1;
            GemsTheWallDisPlayIcon.gameObject.SetActive(true);
        }
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 宝石文本提示
    /// </summary>
    public void GemTextPrompt()
    {

        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();

        // Uses the same pairing of saved flag and global value, here with
        // GlobalManager.gemTextPrompt.
        if (userData.GemTextPrompt == 1)
        {
            userData.GemTextPrompt = 0;
            GlobalManager.gemTextPrompt = 0;
            GemTextPromptIcon.gameObject.SetActive(false);
        }
        else
        {
            userData.GemTextPrompt = 1;
            GlobalManager.gemTextPrompt = 1;
            GemTextPromptIcon.gameObject.SetActive(true);
        }
        GlobalManager.saveUserData(userData);
    }

}
