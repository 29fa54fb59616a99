/*
 * Runs the in-game HUD: UI buttons call its public methods, which change the camera pose, the time
 * scale, gold and base HP, and the gem objects owned by the GemstoneController referenced as gc.
 * Most gem actions read the selected tile from the static GemstoneController.groundCurrent,
 * replace gems through gc.LocationGeneratesGemstones, and keep gc.gemstone (this round's
 * candidates) and gc.totalSumgemstone (placed gems) in step before moving gc.gs to a new
 * GameState. Awake loads data tables and pushes the starting counters into their labels. OnEnable
 * re-applies saved UserData settings each time the HUD is enabled. Maze preview markers are
 * instantiated under floor tiles and tracked in a list so that DestructionMaze can remove them as
 * a group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Public fields are Unity-serialized references set in the Inspector; fields marked NonSerialized
/// are filled at runtime and are not saved with the scene.
/// </summary>
public class UIController : MonoBehaviour
{
    public UIMainController startScene;                             //主面板
    public UIController gamegScene;                                 //游戏控制面板
    public GemstoneController gamegContr;                           //游戏内容面板
    public GameObject enemyGem;                                    //路径敌人怪物玩家创建面板
    public ClickMethod cm;                                          //摄像机控制中心
    public GemstoneController gc;                                   //游戏控制器       
    public List<Button> buttonGroup;                                //机关按钮组
    public List<Text> textGroups;                                    //机关文本组
    public Button displayArrayButton;                               //地图显示控制按钮
    public Text buttonGroupInformation;                             //地图显示文本
    /// <summary>
    /// Unity does not serialize nested lists, so this must be assigned at runtime. TipsFaill and
    /// GemPlacingReset both read lines[0], so at least one path must exist before either of them
    /// runs.
    /// </summary>
    public List<List<Floor>> lines;                                 //地块路径组  
    public Information infor;                                         //刷新概率
    public EnemyWave enemf;                                         //波次查看
    public MonsterInformation mif;                                  //怪物属性查看
    public FailureInterface fi;                                     //游戏结束界面
    public Image panel;                                             //遮挡界面面板
    public Image setPanel;                                          //设置界面
    /// <summary>
    /// Holds the buttons that CompositeButtonCreation instantiates. CloseButtonGroup destroys every
    /// entry and empties the list.
    /// </summary>
    public List<UpgradeBUtton> ubprs = new List<UpgradeBUtton>();
    public GameObject got;                                         //功能区域面板罩
    public Button bStop;                                           //游戏停止
    public Button bOpen;                                             //游戏开启
    /// <summary>
    /// Current speed multiplier. GameSpeed cycles it 1→2→4→8→1, and GameStop(true) writes it back
    /// into Time.timeScale when the game resumes.
    /// </summary>
    public int gameTimeMultiples = 1;                                //游戏倍速控制
    public Button displayButton;                                     //功能区域  显示/隐藏 按钮
    public Tips tips;                                               //提示文本
    public Text baseHp;                                              //基地血量
    public Text goldNumber;                                          //金币数量                                    
    public Text dianNumber;                                          //钻石数量
    /// <summary>
    /// Indices 0 to 3 are the x1, x2, x4 and x8 icons; GameSpeed indexes up to 3, so the list needs
    /// at least four entries.
    /// </summary>
    public List<Image> gemSpeed;                                    //游戏倍速显示，除了x1其余默认关闭
    public Text promotingConsumption;                                //升级消耗
    public Text improvingConsumption;                                //提升消耗
    public GameObject qualityPrice;                                //晶体对应的金币
    public Text exchangeHints;                                       //交换提示
    public Image stopAttack;                                        //停止攻击
    public Image openAttack;                                        //开启攻击 
    public Text mesAttack;                                           //文本调整
    public Image stopAll;                                            //关闭全部攻击
    public Image startAll;                                          //启动全部攻击
    public GemInforPanel gip;                                         //晶体信息查看
    public Text liftingProbabilityDisplay;                           //文本提示表
    public Button displayUI;                                         //UI显示按钮
    public Text tipe;                                               //信息提示
    public UIMainController umc;                                    //主面板控制
    /// <summary>
    /// Holds the preset DefinitePerspective will apply next, not the one currently shown. Each call
    /// applies this value and then advances it.
    /// </summary>
    public int isFixedAngleOfView = 1;                               //检视角度
    public int fixedAngleOfViewRecord = 1;                           //角度记录
    public RevivalPanel resurrectionPanel;                          //复活面板
    public AdvertisingAwardsPanel advertisingRewardPanel;           //广告奖励面板
    public BuyGemPanel buyGemPanel;                                 //利润面板
    public Image introductionPanel;                                //衍射合成 
    public GameObject aggregate;                                   //衍射合成容器
    public Text simpleSynthesis;                                     //简单合成
    [NonSerialized]
    public Sprite[] gemIcons;                                       //图片数组
    [NonSerialized]
    public List<TowerRecipeData> towers;                            //塔分数据
    public InformationPanel goj;                                    //教程和属性显示界面
    public Text txtVersion;                                          //版本号显示
    public Text txtGemMode;                                         // 摘下模式 or 晶体融合
    public TransformationPanel transformationPanel;                 //转化界面
    [NonSerialized]
    public int transformationLevelID;                               //转化晶体ID
    public UpgradeBUtton ubpr;
    public GameObject consts;
    public Image SharingDownloadPanel;                              //分享面板
    public Button resetButton;                                      //磁盘重置按钮
    /// <summary>
    /// Only ChangeGameStatus increments this field; the methods that declare their own local i
    /// shadow it.
    /// </summary>
    int i = 48;                                                     //游戏战斗
    /// <summary>
    /// Recomputed from aggregatePanel's active state on every toggle, so its stored value between
    /// calls is never used.
    /// </summary>
    int aggregatePanelState;                                        //合成
    public GameObject aggregatePanel;                              //合成容器
    [NonSerialized]
    public Vector3 perspective;                                     //视角
    /// <summary>
    /// Incremented before each gc.TestCreateEnms call, so the first call passes 1.
    /// </summary>
    int testEnemyIndex;            
    [NonSerialized]
    public int baseVolumeGroud;                                     //提升血量消耗
    public int baseLiftingTimes;                                    //提升血量次数
    /// <summary>
    /// Starts true, so the first GemAttackStopped press sets isAttackStopped to false on every
    /// placed gem.
    /// </summary>
    bool isGemAttackStopped = true;                                 //单个晶体攻击状态
    [NonSerialized]
    public Gemstone supersynthesisGemstone;                         //超级融合晶体    
    [NonSerialized]
    public Gemstone changeGem;                                      //交换晶体
    [NonSerialized]
    public bool gemAttackStop = true;                               //关闭所有晶体攻击状态
    /// <summary>
    /// Holds a single text. If several delayed tips overlap, each Invoke shows whichever text was
    /// stored last.
    /// </summary>
    string delaystring = "";                                        //延迟提示
    List<int> previewDisplay = new List<int>();                     //工厂安防预设
    /// <summary>
    /// Markers created by the CreatingMaze* methods; DestructionMaze destroys them and clears the
    /// list.
    /// </summary>
    List<GameObject> previewDisplayGameobject = new List<GameObject>();//合成路径显示
    public AttackModePanel gemAttackModeAllPanel;                   //所有晶体攻击模式容器
    public Text allAttackModeText;                                  //所有晶体攻击模式显示
    /// <summary>
    /// Mirrors whether got is shown. OPenIntroductionPanel and DisplayButton both keep it in step,
    /// so the next DisplayButton press flips from the current state.
    /// </summary>
    bool isOpenButton;                                              //是否打开上侧功能区域
    /// <summary>
    /// True while maze markers are shown; PD uses it to choose between creating and destroying
    /// them.
    /// </summary>
    public bool ispd;                                              //是否显示路径
    public ShortInformationDisplayPanel sidp;                       //合成的显示路径
    private int gemsID;                                              //晶体ID
    List<string> synthes = new List<string>();
    /// <summary>
    /// CompositeInformation fills this field. ShortInformationDisplay clears it before each recipe
    /// lookup and checks it afterwards to tell whether any recipe matched.
    /// </summary>
    string synthesisBrief;
    public Image buyBooldImage;

    /// <summary>
    /// 创建合成晶体按钮组
    /// </summary>
    /// <param name="gem"></param>
    public void CompositeButtonCreation(Gemstone gem)
    {
        // i runs in parallel with the foreach, so each button gets the symthesisGrout entry at the
        // same position as item.
        int i = 0;
        foreach (var item in gem.symthesisGrout)
        {
            // One UpgradeBUtton is created per entry in gem.symthesisGrout; with an empty list, no
            // buttons are created.
            UpgradeBUtton btn = Instantiate(ubpr, Vector3.zero, Quaternion.identity);
            btn.uic = this;
            btn.transform.SetParent(consts.transform);
            // SetParent without a second argument keeps the world scale, so the local scale is
            // reset to one to fit the parent's layout.
            btn.transform.localScale = Vector3.one;
            btn.gem = gem;
            btn.symthesisGrout = gem.symthesisGrout[i];
            i++;
            // The button label is the Title of the GemData whose ID is the entry's CombineGemID.
            GemData gd = GameData.getSingleData<GemData>(item.CombineGemID);
            btn.nameText.text = gd.Title;
            // The button is tracked here so that CloseButtonGroup can destroy it later.
            ubprs.Add(btn);
        }
    }

    /// <summary>
    /// 打开 关闭 合成容器
    /// </summary>
    public void OpenClosAggregatePanel()
    {
        // The switch below keys off the panel's actual active state, not the stored aggregatePanelState, so
        // the toggle stays correct even if the panel was shown or hidden elsewhere.
        if (aggregatePanel.activeInHierarchy)
        {
            // An active panel maps to 1 so the switch closes it; an inactive panel maps to 0 so
            // the switch opens it.
            aggregatePanelState = 1;
        }
        else
        {
            aggregatePanelState = 0;
        }
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        switch (aggregatePanelState)
        {
            case 0:
                aggregatePanel.SetActive(true);
                aggregatePanelState = 1;
                break;
            case 1:
                aggregatePanel.SetActive(false);
                aggregatePanelState = 0;
                break;
        }
    }

    /// <summary>
    /// 打开 关闭 功能介绍面板
    /// </summary>
    public void OPenIntroductionPanel(bool isOpen)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // One flag drives the introduction panel, got, aggregate and buyBooldImage together.
        // isOpenButton is synced so a later DisplayButton press toggles got from this state.
        introductionPanel.gameObject.SetActive(isOpen);
        got.gameObject.SetActive(isOpen);
        isOpenButton = isOpen;
        aggregate.SetActive(isOpen);
        buyBooldImage.gameObject.SetActive(isOpen);
    }

    /// <summary>
    /// 加载游戏数据
    /// </summary>
    private void Awake()
    {
        // Auto-rotation is allowed only between the two landscape orientations.
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        // Starting cost label; it equals baseLiftingTimes * 3 + 10 with zero purchases made.
        promotingConsumption.text = 10.ToString();
        infor.ProbabilityDisplay(infor.gemGradeLevel);
        // Adding 0 changes nothing; the call only copies gc.baseBloodVolume into baseHp.
        // GoldCoinDisPlay(0) does the same for gold. Both require gc to be assigned.
        BloodVolumeModification(0);
        CloseButtonGroup();
        GoldCoinDisPlay(0);
        GemDataUser.gemDataUser.DiamondsCoinDisPlay(0);
        // The single-gem icons start in the stop state. The all-gems icons match gemAttackStop's
        // initial value of true.
        stopAttack.gameObject.SetActive(true);
        openAttack.gameObject.SetActive(false);
        displayArrayButton.gameObject.SetActive(false);
        stopAll.gameObject.SetActive(true);
        startAll.gameObject.SetActive(false);
        // towers is cached for later use. Resources.LoadAll collects every Sprite under a
        // Resources folder path named Gem.
        towers = GameData.getAllData<TowerRecipeData>();
        List<GemData> gems = GameData.getAllData<GemData>();
        gemIcons = Resources.LoadAll<Sprite>("Gem");
    }

    /// <summary>
    /// 开启显示
    /// </summary>
    void OnEnable()
    {
        // OnEnable runs every time this object becomes active, including when HideUI re-activates
        // it. Each time, it re-applies the saved angle and camera size and moves the camera again.
        GlobalManager.noviceGestureGuideCount = 0;
        UserData userData = GlobalManager.getUserData();
        // A VisualAngle or CameraSize of 0 is treated as unset and replaced with 1 or 54. The new
        // values are written into userData but are not saved here.
        if (userData.VisualAngle == 0)
        {
            userData.VisualAngle = 1;
        }
        if (userData.CameraSize == 0)
        {
            userData.CameraSize = 54;
        }
        if (userData != null)
        {
            gc.diamondsCoin = userData.CurrencyGem;
        }
        if (dianNumber != null)
        {
            dianNumber.text = gc.diamondsCoin.ToString();
        }
        if (umc.sp.gemsNumber != null)
        {
            umc.sp.gemsNumber.text = gc.diamondsCoin.ToString();
        }
        // AllAttackMode values 0 to 4 each select a label key formatted into text 459. Any other
        // value leaves the label unchanged. GemAttackModeAll repeats this mapping after the mode
        // changes.
        switch (userData.AllAttackMode)
        {
            case 0:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("367"));
                break;
            case 1:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("368"));
                break;
            case 2:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("369"));
                break;
            case 3:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("370"));
                break;
            case 4:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("371"));
                break;
        }
        // The saved angle becomes the next preset, so DefinitePerspective applies it immediately
        // and then advances to the following preset.
        isFixedAngleOfView = userData.VisualAngle;
        DefinitePerspective();
        cm.size = userData.CameraSize;
        UICRefreshData();
        // GameMode 0 shows text 380; every other value shows text 381.
        if (userData.GameMode == 0)
        {
            txtGemMode.text = GameData.getText("380");
        }
        else
        {
            txtGemMode.text = GameData.getText("381");
        }
        buyBooldImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    public void UICRefreshData()
    {
        tipe.gameObject.SetActive(false);
        liftingProbabilityDisplay.gameObject.SetActive(false);
        gc.ExhibitionGameStartTime();
    }

    /// <summary>
    ///隐藏UI
    /// </summary>
    public void HideUI()
    {
        // Toggles the HUD. displayUI is shown only while the HUD is hidden, and hidden while the
        // HUD is visible.
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
            displayUI.gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(true);
            displayUI.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 视角切换
    /// </summary>
    public void FixedAngView()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Each press applies the preset stored in isFixedAngleOfView, which makes repeated presses
        // step through the cycle.
        DefinitePerspective();
    }

    /// <summary>
    /// 视角计划
    /// </summary>
    public void DefinitePerspective()
    {
        // datumPointLast is reset before the camera is moved.
        cm.datumPointLast = Vector3.zero;
        // Presets 1, 2 and 5 form a cycle: 1 (67.5° pitch) leads to 2 (45°), 2 leads to 5 (90°,
        // straight down), and 5 leads back to 1. Preset 3 leads to 1. Preset 4 leaves the value
        // unchanged, so repeating it keeps the same pose. Any other value moves nothing.
        // perspective stores the position just applied, and fixedAngleOfViewRecord is updated only
        // for 1, 2 and 5.
        switch (isFixedAngleOfView)
        {
            case 1:
                cm.transform.position = new Vector3(0, 36.8f, -13.42f);
                perspective = new Vector3(0, 36.8f, -13.42f);
                cm.transform.rotation = Quaternion.Euler(new Vector3(67.5f, 0, 0));
                isFixedAngleOfView = 2;
                fixedAngleOfViewRecord = 1;
                break;
            case 2:
                cm.transform.position = new Vector3(0, 30, -24.2f);
                perspective = new Vector3(0, 30, -24.2f);
                cm.transform.rotation = Quaternion.Euler(new Vector3(45, 0, 0));
                isFixedAngleOfView = 5;
                fixedAngleOfViewRecord = 2;
                break;
            case 3:
                cm.transform.position = new Vector3(26.26f, 30, 2);
                perspective = new Vector3(26.26f, 30, 2);
                cm.transform.rotation = Quaternion.Euler(new Vector3(45, -90, 0));
                isFixedAngleOfView = 1;
                break;
            case 4:
                cm.transform.position = new Vector3(-17.03f, 13.62f, 14.136f);
                perspective = new Vector3(-17.03f, 13.62f, 14.136f);
                cm.transform.rotation = Quaternion.Euler(new Vector3(23.892f, 32.762f, 0));
                break;
            case 5:
                cm.transform.position = new Vector3(0, 40, 2.26f);
                perspective = new Vector3(0, 40, 2.26f);
                cm.transform.rotation = Quaternion.Euler(new Vector3(90, 0, 0));
                isFixedAngleOfView = 1;
                fixedAngleOfViewRecord = 5;
                break;
        }
    }

    /// <summary>
    /// 修正视角
    /// </summary>
    public void RevisingPerspective(bool isOpen)
    {
        // true restores the pose and size saved in GlobalManager.perspectivecontent; false saves a
        // snapshot. A call with false must come first for a restore to bring back this camera's
        // pose.
        if (isOpen)
        {
            cm.transform.position = GlobalManager.perspectivecontent.pos;
            cm.transform.rotation = GlobalManager.perspectivecontent.ros;
            cm.size = GlobalManager.perspectivecontent.size;
        }
        else
        {
            GlobalManager.perspectivecontent = new PerspectiveContent()
            {
                pos = cm.transform.position,
                ros = cm.transform.rotation,
                size = cm.size
            };
        }
    }

    /// <summary>
    /// 生成路创建
    /// </summary>
    public void ChangeGameStatus(Text t)
    {
        // Increments the field i, since no local i is declared here.
        i++;
        gc.TestCreateGems(t);
    }

    /// <summary>
    /// 生成怪物
    /// </summary>
    /// <param name="t"></param>
    public void ChangeEnemStatus(Text t)
    {
        testEnemyIndex++;
        gc.TestCreateEnms(testEnemyIndex, t);
    }

    /// <summary>
    /// 移除
    /// </summary>
    public void ChangeRemove()
    {
        // Unity defers Destroy to the end of the frame, so the object still exists when
        // groundCurrent.gem is read again below to remove its Gemstone from gc.gemstone.
        Destroy(GemstoneController.groundCurrent.gem.gameObject);
        GemstoneController.groundCurrent.StateChange(0);
        gc.gemstone.Remove(GemstoneController.groundCurrent.gem.GetComponent<Gemstone>());
    }

    /// <summary>
    /// 游戏速度调整界面
    /// </summary>
    public void GameSpeedControl()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        GameSpeed();
    }

    /// <summary>
    /// 游戏加速
    /// </summary>
    public void GameSpeed()
    {
        // The old multiplier is captured first because the switch assigns gameTimeMultiples inside
        // its cases.
        int gt = gameTimeMultiples;
        for (int i = 0; i < gemSpeed.Count; i++)
        {
            gemSpeed[i].gameObject.SetActive(false);
        }
        // Each step doubles the multiplier and sets velocitySlowdown to its reciprocal (0.5, 0.25,
        // 0.125); 8 wraps back to 1 and 1f. A multiplier outside 1, 2, 4 and 8 matches no case,
        // leaving every icon hidden and the speed unchanged.
        switch (gt)
        {
            case 1:
                gameTimeMultiples = 2;
                GlobalManager.velocitySlowdown = 0.5f;
                gemSpeed[1].gameObject.SetActive(true);//×2
                break;
            case 2:
                gameTimeMultiples = 4;
                GlobalManager.velocitySlowdown = 0.25f;
                gemSpeed[2].gameObject.SetActive(true);//×4
                break;
            case 4:
                GlobalManager.velocitySlowdown = 0.125f;
                gameTimeMultiples = 8;
                gemSpeed[3].gameObject.SetActive(true);//×8
                break;
            case 8:
                GlobalManager.velocitySlowdown = 1f;
                gameTimeMultiples = 1;
                gemSpeed[0].gameObject.SetActive(true);//×1
                break;
        }

        // While paused (time scale 0), only the stored multiplier changes; GameStop(true) applies
        // it when the game resumes.
        if (Time.timeScale != 0)
        {
            Time.timeScale = gameTimeMultiples;
        }
    }

    /// <summary>
    /// 游戏停止
    /// </summary>
    public void GameStop(bool b)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // true resumes at gameTimeMultiples; false pauses the game. The two buttons swap
        // visibility to match.
        if (b)
        {
            Time.timeScale = gameTimeMultiples;
            bOpen.gameObject.SetActive(false);
            bStop.gameObject.SetActive(true);
        }
        else
        {
            // The current scale is saved only when it is non-zero, so pausing twice does not store
            // 0 as the multiplier. The int cast loses nothing for 1, 2, 4 and 8.
            if (((int)Time.timeScale) != 0)
            {
                gameTimeMultiples = ((int)Time.timeScale);
            }
            Time.timeScale = 0;
            bOpen.gameObject.SetActive(true);
            bStop.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 游戏设置面板
    /// </summary>
    public void DisPlaySetPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        setPanel.gameObject.SetActive(true);
        CloseButtonGroup();
        gc.CloseGroundDisplay(false);
    }

    /// <summary>
    /// 金币显示
    /// </summary>
    public void GoldCoinDisPlay(int num)
    {
        // num is added as given, and negative values spend gold. No floor is applied here;
        // BaseVolumeDisplay and EvolutionGem check gc.goldCoin before passing a negative amount.
        gc.goldCoin += num;
        goldNumber.text = gc.goldCoin.ToString();
    }

    /// <summary>
    /// 购入血量
    /// </summary>
    public void BuyingBloodVolume()
    {
        UserData userData = GlobalManager.getUserData();
        // The HP bought is Consts.BASE_BUYING_BLOOD_VOLUME plus talentsAdd[2], truncated to int.
        // modifyGrounds is cleared before GoldCoinPatch whether or not the purchase succeeded.
        BaseVolumeDisplay((int)(Consts.BASE_BUYING_BLOOD_VOLUME + userData.talentsAdd[2]));
        gc.modifyGrounds.Clear();
        gc.GoldCoinPatch();
    }

    /// <summary>
    /// 基地血量显示
    /// </summary>
    /// <param name="hp"></param>
    public void BaseVolumeDisplay(int hp)
    {
        // Example: with baseLiftingTimes at 3, the cost is 19.
        baseVolumeGroud = baseLiftingTimes * 3 + 10;//提升血量金币
        // A positive hp is a purchase that needs gold. Zero or negative hp is applied directly
        // with a different sound and no gold check.
        if (hp > 0)
        {
            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
            if (gc.goldCoin >= baseVolumeGroud)
            {
                GoldCoinDisPlay(-baseVolumeGroud);
                BloodVolumeModification(hp);
                baseLiftingTimes++;
                // The label shows the cost of the next purchase, which uses the count just
                // incremented.
                promotingConsumption.text = (baseLiftingTimes * 3 + 10).ToString();
            }
            else
            {
                DisplayTips(GameData.getText("10"));
            }
        }
        else
        {
            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[6]);
            BloodVolumeModification(hp);
        }
        // At zero or below, the label is forced to "0" whatever the negative value is. Only when
        // the state is GameState.出怪结束 does it move to GameState.提示复活.
        if (gc.baseBloodVolume <= 0)
        {
            if (gc.gs == GemstoneController.GameState.出怪结束 && gc.baseBloodVolume <= 0)
            {
                gc.gs = GemstoneController.GameState.提示复活;
            }
            baseHp.text = 0.ToString();
        }
    }

    /// <summary>
    /// 血量修改
    /// </summary>
    /// <param name="value"></param>
    public void BloodVolumeModification(int value)
    {
        // No clamp is applied, so the label can show a negative value until BaseVolumeDisplay
        // overwrites it with 0.
        gc.baseBloodVolume += value;
        baseHp.text = gc.baseBloodVolume.ToString();
    }

    /// <summary>
    /// 全部晶体 暂停/继续 攻击
    /// </summary>
    public void GemAttackStopped()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // The local i shadows the field. The flag maps to case 1 (enable attacks) or case 2 (stop
        // attacks). This flag is separate from gemAttackStop, but both write isAttackStopped on
        // the same gems.
        int i;
        if (isGemAttackStopped)
        {
            i = 1;
        }
        else
        {
            i = 2;
        }
        switch (i)
        {
            case 1:
                isGemAttackStopped = false;
                foreach (var showgem in gc.totalSumgemstone)
                {
                    showgem.isAttackStopped = false;
                }
                break;

            case 2:
                isGemAttackStopped = true;
                foreach (var showgem in gc.totalSumgemstone)
                {
                    showgem.isAttackStopped = true;
                }
                break;
        }
    }

    /// <summary>
    ///晶体等级刷新 
    /// </summary>
    public void GemGradeLevelDisplay()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Refreshing is allowed only in GameState.保留 or GameState.放置; in any other state a tip
        // (text 350) is shown instead.
        if (gc.gs == GemstoneController.GameState.保留 || gc.gs == GemstoneController.GameState.放置)
        {
            infor.Probability();
            gc.SimplePreservation();//缓存
        }
        else
        {
            DisplayTips(GameData.getText("350"));
        }
    }

    /// <summary>
    /// 提示出怪
    /// </summary>
    /// <param name="s"></param>
    public void MessageDisplay(string s)
    {
        // Only sets the text; it does not activate tipe, which UICRefreshData and TipeDisappear
        // hide.
        tipe.text = s;
    }

    /// <summary>
    /// 提示显示
    /// </summary>
    /// <param name="s"></param>
    public void DisplayTips(string s, float delay = 0)
    {
        // With a positive delay, the text is stored and DisplayTipsDelay is scheduled by name, so
        // the string passed to Invoke must match that method's name exactly.
        if (delay > 0)
        {
            delaystring = s;
            Invoke("DisplayTipsDelay", delay);
            return;
        }
        Tips t = Instantiate(tips);
        // false keeps the prefab's local layout values, so the tip is placed relative to this HUD
        // rather than to its world position.
        t.transform.SetParent(transform, false);
        t.tips = s;
        t.isMove = true;
    }

    /// <summary>
    /// 提示消失
    /// </summary>
    public void TipeDisappear()
    {
        tipe.gameObject.SetActive(false);
    }

    /// <summary>
    /// Reads delaystring when the Invoke fires, not when the delay was requested.
    /// </summary>
    private void DisplayTipsDelay()
    {
        Tips t = Instantiate(tips);
        t.transform.SetParent(transform, false);
        t.tips = delaystring;
        t.isMove = true;
    }

    /// <summary>
    /// 打开按钮控制区域
    /// </summary>
    public void OpenButtonGroup(List<int> i)
    {
        // k is the position in buttonGroup. A button is shown only if its index is in the list;
        // for example, [0, 2] shows the first and third buttons and hides the rest. ubprs is not
        // touched.
        int k = 0;
        foreach (Button item in buttonGroup)
        {
            if (i.Contains(k))
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
            k++;
        }
    }

    /// <summary>
    /// 关闭按钮控制区域
    /// </summary>
    public void CloseButtonGroup()
    {
        // Fixed buttons are only hidden, but dynamic upgrade buttons are destroyed. The list is
        // cleared so the next CompositeButtonCreation starts from empty.
        foreach (Button item in buttonGroup)
        {
            item.gameObject.SetActive(false);
        }
        foreach (UpgradeBUtton item in ubprs)
        {
            Destroy(item.gameObject);
        }
        ubprs.Clear();
    }

    /// <summary>
    /// 转化弹出界面选择该行动时间
    /// </summary>
    public void TransformationGem()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        transformationPanel.DisplayPanel(transformationLevelID);
    }

    /// <summary>
    /// Returns true in GameState.保留 or GameState.放置. In any other state it runs a cleanup chosen by
    /// the argument: 1 closes the button group, 2 hides the reset button, and other values do no
    /// cleanup.
    /// </summary>
    bool JudgementState(int cleanup)
    {
        if (gc.gs == GemstoneController.GameState.保留 || gc.gs == GemstoneController.GameState.放置)
        {
            return true;
        }
        else
        {
            switch (cleanup)
            {
                case 1:
                    CloseButtonGroup();
                    break;
                case 2:
                    resetButton.gameObject.SetActive(false);
                    break;
            }
        }
        return false;
    }

    /// <summary>
    /// 机关：晶体创建
    /// </summary>
    public void CreateGem()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // JudgementState runs first, so its cleanup happens even when gc is null; the &&
        // short-circuits past the null check and LabyrinthBlocking.
        if (JudgementState(1) && gc != null && gc.LabyrinthBlocking())
        {

            // When gemsTheWall is 1 and the selected tile holds a plain stone, the stone is
            // removed and the tile is recorded in stoneWallS. GemPlacingReset later regenerates ID
            // 0 on those tiles. RemoveGem also plays the click sound, so it sounds twice here.
            if (GlobalManager.gemsTheWall == 1 && JudgementGem())//新手引导过后
            {
                RemoveGem();
                gc.SelectedGround(GemstoneController.groundCurrent);
                gc.stoneWallS.Add((GemstoneController.groundCurrent));
            }
            gc.placeGround = true;
            gc.RandomGem();
            gc.CreateGem();
        }
    }

    /// <summary>
    /// 判断地块上是否为非晶体的石块
    /// </summary>
    bool JudgementGem()
    {
        // True only when a tile is selected, it holds an object, and that object has no Gemstone
        // component.
        if (GemstoneController.groundCurrent != null && GemstoneController.groundCurrent.gem != null && GemstoneController.groundCurrent.gem.GetComponent<Gemstone>() == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 机关：晶体保留
    /// </summary>
    public void RetainGem()
    {
        // Any exception in the block is caught and only closes the button group; state changes
        // made before the exception remain.
        try
        {
            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
            if (JudgementState(1))
            {
                // The candidate on the selected tile is kept and added to the placed gems. Every
                // other candidate is removed by name, its tile regenerated with ID 0, and its
                // object destroyed.
                foreach (var item in gc.gemstone)
                {
                    Floor floor = item.transform.parent.GetComponent<Floor>();
                    if (floor == GemstoneController.groundCurrent)
                    {
                        gc.totalSumgemstone.Add(item);
                        // Only candidates above level 1 become gc.lastChoice, which is the tile
                        // DowngradeGem reads.
                        if (item.level > 1)
                        {
                            gc.lastChoice = floor;
                        }
                        item.RefreshSkills();
                    }
                    else
                    {
                        gc.RemoveGemName(item);
                        gc.LocationGeneratesGemstones(0, floor);
                        Destroy(item.gameObject);
                    }
                }
                // The candidates have been resolved, so the round list is cleared and the state
                // moves to GameState.提示出怪.
                gc.GuidancePreset(null);
                gc.gemstone.Clear();
                gc.gs = GemstoneController.GameState.提示出怪;
                gc.GemRefreshInformation();
                gc.CloseGroundDisplay(true);
            }
        }
        catch
        {
            CloseButtonGroup();
        }
    }
    /// <summary>
    /// 机关：晶体合成
    /// </summary>
    public void SynthesisGem()
    {
        try
        {
            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
            if (JudgementState(1))
            {
                // Works like RetainGem, except the tile on groundCurrent gets a new gem built from
                // the old one's upgradeID. Every old candidate is then removed from
                // totalSumgemstone (a no-op if absent) and destroyed.
                foreach (var item in gc.gemstone)
                {
                    Floor floor = item.transform.parent.GetComponent<Floor>();
                    gc.RemoveGemName(item);
                    if (floor == GemstoneController.groundCurrent)
                    {
                        gc.totalSumgemstone.Add(gc.LocationGeneratesGemstones(item.upgradeID, floor));
                        gc.lastChoice = floor;
                    }
                    else
                    {
                        gc.LocationGeneratesGemstones(0, floor);
                    }
                    gc.totalSumgemstone.Remove(item);
                    Destroy(item.gameObject);
                }
                gc.GuidancePreset(null);
                gc.gemstone.Clear();
                gc.gs = GemstoneController.GameState.提示出怪;
                gc.GemRefreshInformation();
                gc.CloseGroundDisplay(true);
            }
        }
        catch
        {
            CloseButtonGroup();
        }
    }
    /// <summary>
    /// 机关：超级晶体合成
    /// </summary>
    public void HyperSynthesisGem()
    {
        try
        {
            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
            if (JudgementState(1))
            {
                // Same flow as SynthesisGem, but the selected tile's gem is rebuilt from
                // superUpgradeID.
                foreach (var item in gc.gemstone)
                {
                    Floor floor = item.transform.parent.GetComponent<Floor>();
                    gc.RemoveGemName(item);
                    if (floor == GemstoneController.groundCurrent)
                    {
                        gc.totalSumgemstone.Add(gc.LocationGeneratesGemstones(item.superUpgradeID, floor));
                        gc.lastChoice = floor;
                    }
                    else
                    {
                        gc.LocationGeneratesGemstones(0, floor);
                    }
                    gc.totalSumgemstone.Remove(item);
                    Destroy(item.gameObject);
                }
                gc.GuidancePreset(null);
                gc.gemstone.Clear();
                gc.gs = GemstoneController.GameState.提示出怪;
                gc.GemRefreshInformation();
                gc.CloseGroundDisplay(true);
            }
        }
        catch
        {
            CloseButtonGroup();
        }
    }
    /// <summary>
    /// 机关：晶体合成
    /// </summary>
    public void UpgradeGem(Gemstone gem, CombineGem cg)
    {
        try
        {
            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
            Floor f = GemstoneController.groundCurrent;
            // First branch: during GameState.保留 with gem among this round's candidates, the
            // candidates are resolved like SynthesisGem, with the selected tile receiving
            // cg.CombineGemID.
            if (gc.gs == GemstoneController.GameState.保留 && gc.gemstone.Contains(gem))
            {
                foreach (var item in gc.gemstone)
                {
                    gc.RemoveGemName(item);
                    if (f == item.floor)
                    {
                        Gemstone gemstone = gc.LocationGeneratesGemstones(cg.CombineGemID, item.floor);
                        gc.totalSumgemstone.Add(gemstone);
                    }
                    else
                    {
                        gc.LocationGeneratesGemstones(0, item.floor);
                    }
                    gc.totalSumgemstone.Remove(item);
                    Destroy(item.gameObject);
                }
                gc.RecalculateGemstoneInformation(gc.totalSumgemstone);
                gc.gemstone.Clear();
                gc.GuidancePreset(null);
                gc.gs = GemstoneController.GameState.提示出怪;
                gc.CloseGroundDisplay(true);
            }
            else
            {
                // Second branch: combines already-placed gems listed in cg.CombineNeedGems. Their
                // kills and gold caps are summed first, so the new gem can inherit the totals.
                List<Gemstone> gemstones = cg.CombineNeedGems;
                gc.modifyGrounds.Clear();
                int kill = 0;
                int upper = 0;
                // Example: parts with TotalKill 5, 3 and 0 give the combined gem 8 kills.
                // KillingIncreasesAttack runs after TotalKill is assigned, so the inherited kills
                // count toward attack.
                foreach (var item in gemstones)
                {
                    kill += item.TotalKill;
                    upper += item.upperLimitGoldCoin;
                }
                foreach (var item in gemstones)
                {
                    gc.RemoveGemName(item);
                    // Only a part lying on the selected tile becomes the combined gem. Every other
                    // part's tile is regenerated with ID 0. If no part sits on that tile, no
                    // combined gem is created.
                    if (f == item.floor)
                    {
                        Gemstone gemstone = gc.LocationGeneratesGemstones(cg.CombineGemID, item.floor);
                        gemstone.TotalKill = kill;
                        gemstone.KillingIncreasesAttack();
                        gemstone.upperLimitGoldCoin = upper;
                        gc.totalSumgemstone.Add(gemstone);
                    }
                    else
                    {
                        gc.LocationGeneratesGemstones(0, item.floor);
                    }
                    // Every part tile is collected in modifyGrounds before GoldCoinPatch runs.
                    gc.modifyGrounds.Add(item.floor);
                    gc.totalSumgemstone.Remove(item);
                    Destroy(item.gameObject);
                }
                gc.GoldCoinPatch();
            }
            gc.GemRefreshInformation();
        }
        catch
        {
            CloseButtonGroup();
        }
    }

    /// <summary>
    /// 超级晶体融合
    /// </summary>
    public void SupersynthesisGem()
    {
        try
        {
            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
            Floor f = GemstoneController.groundCurrent;
            // The parts come from supersynthesisGemstone.supersynthesis. If that field is null,
            // only GoldCoinPatch and GemRefreshInformation run, with modifyGrounds left as it was.
            if (supersynthesisGemstone != null)
            {
                List<Gemstone> gemstones = supersynthesisGemstone.supersynthesis.CombineNeedGems;
                int kill = 0;
                int upper = 0;
                foreach (var item in gemstones)
                {
                    kill += item.TotalKill;
                    upper += item.upperLimitGoldCoin;
                }
                gc.modifyGrounds.Clear();
                // Same replacement rule as UpgradeGem's second branch: the part on the selected
                // tile becomes the combined gem, with summed kills and gold cap.
                foreach (var item in gemstones)
                {
                    gc.RemoveGemName(item);
                    if (f == item.floor)
                    {
                        Gemstone gemstone = gc.LocationGeneratesGemstones(supersynthesisGemstone.supersynthesis.CombineGemID, item.floor);
                        gemstone.TotalKill = kill;
                        gemstone.KillingIncreasesAttack();
                        gemstone.upperLimitGoldCoin = upper;
                        gc.totalSumgemstone.Add(gemstone);
                    }
                    else
                    {
                        gc.LocationGeneratesGemstones(0, item.floor);
                    }
                    gc.modifyGrounds.Add(item.floor);
                    gc.totalSumgemstone.Remove(item);
                    Destroy(item.gameObject);
                }
            }
            gc.GoldCoinPatch();
            gc.GemRefreshInformation();
        }
        catch
        {
        }
    }

    /// <summary>
    /// 机关：进化
    /// </summary>
    public void EvolutionGem()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        Floor f = GemstoneController.groundCurrent;
        // The gem on the selected tile costs its levelGold to evolve; if gold is short, only the
        // tip (text 10) is shown.
        Gemstone oldGem = f.gem.GetComponent<Gemstone>();
        if (gc.goldCoin >= oldGem.levelGold)
        {
            gc.RemoveGemName(oldGem);
            GoldCoinDisPlay(-oldGem.levelGold);
            // The replacement is built from EvolutionID and inherits the kill count, gold cap and
            // attack mode. KillingIncreasesAttack runs after the kill count is copied.
            Gemstone gemstone = gc.LocationGeneratesGemstones(oldGem.EvolutionID, f);
            gemstone.TotalKill = oldGem.TotalKill;//新晶体继承原晶体击杀数
            gemstone.KillingIncreasesAttack();
            gemstone.upperLimitGoldCoin = oldGem.upperLimitGoldCoin;//提升晶体的金币上线
            gemstone.gemAttackMode = oldGem.gemAttackMode;
            gc.totalSumgemstone.Remove(oldGem);
            Destroy(oldGem.gameObject);
            gc.totalSumgemstone.Add(gemstone);
            gc.GemRefreshInformation();
            // Only this tile is passed to GoldCoinPatch.
            gc.modifyGrounds.Clear();
            gc.modifyGrounds.Add(f);
            gc.GoldCoinPatch();
        }
        else
        {
            DisplayTips(GameData.getText("10"));
        }
    }

    /// <summary>
    /// 机关：退化
    /// </summary>
    public void DowngradeGem()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Uses gc.lastChoice, not groundCurrent; RetainGem and SynthesisGem set it. It must be
        // non-null here.
        Floor f = gc.lastChoice;
        Gemstone oldGem = f.gem.GetComponent<Gemstone>();
        gc.RemoveGemName(oldGem);
        // Only gems above level 1 with starClassID 0 can be downgraded. For example, a level 3 gem
        // is replaced by the first GemData at level 2 in the same GemCategoryDataID.
        if (oldGem.level > 1 && oldGem.starClassID == 0)
        {
            gc.totalSumgemstone.Remove(f.gem.GetComponent<Gemstone>());
            Destroy(f.gem.gameObject);
            int lowerGemID = GameData.getAllData<GemData>().FirstOrDefault(a => a.level == oldGem.level - 1 && a.GemCategoryDataID == oldGem.GemCategoryDataID).ID;
            Gemstone gemstone = gc.LocationGeneratesGemstones(lowerGemID, f);
            gc.totalSumgemstone.Add(gemstone);
        }
        else
        {
            DisplayTips(GameData.getText("89"));
        }
        // lastChoice is cleared either way, so each selection allows only one downgrade attempt.
        gc.lastChoice = null;
        gc.GemRefreshInformation();
    }

    /// <summary>
    /// 机关：移除
    /// </summary>
    public void RemoveGem()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        Floor f = GemstoneController.groundCurrent;
        // Removes a stone (not a Gemstone) from the selected tile. It is dropped from
        // gc.stoneAggregate before being destroyed, and the tile's state is reset to 0.
        gc.stoneAggregate.Remove(f.gem);
        Destroy(f.gem);
        f.StateChange(0);
    }

    /// <summary>
    /// 机关：开启/关闭 开火
    /// </summary>
    public void StopGem()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        Floor f = GemstoneController.groundCurrent;
        Gemstone gem = f.gem.GetComponent<Gemstone>();
        // Toggles only the selected gem and swaps the stop and open icons to match its new state.
        if (gem.isAttackStopped)
        {
            gem.isAttackStopped = false;
            mesAttack.text = GameData.getText("141");//开启
            stopAttack.gameObject.SetActive(false);
            openAttack.gameObject.SetActive(true);
        }
        else
        {
            gem.isAttackStopped = true;
            mesAttack.text = GameData.getText("109");//停止
            stopAttack.gameObject.SetActive(true);
            openAttack.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 机关：交换
    /// </summary>
    public void ChangePosition()
    {
        // The gem to move is stored in changeGem, and ClickMethod's changePositionStat flag is
        // raised. CancelExchange lowers the flag.
        changeGem = null;
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        Floor f = GemstoneController.groundCurrent;
        changeGem = f.gem.GetComponent<Gemstone>();
        ClickMethod.onlyClickMethod.changePositionStat = true;
        UserData userData = GlobalManager.getUserData();
        // In GameState.保留 or GameState.放置, a non-zero talentsAdd[22] discounts the base cost: for
        // example, a constant of 100 with a talent of 0.2 gives 100 - 20 = 80. With that talent at
        // 0 in those states, changePositionGold keeps its previous value. In other states, the
        // full constant applies.
        if (gc.gs == GemstoneController.GameState.保留 || gc.gs == GemstoneController.GameState.放置)
        {
            if (userData.talentsAdd[22] != 0)
            {
                GlobalManager.changePositionGold = Consts.EXCHANGE_POSITION_GOLD_COINS - (int)(Consts.EXCHANGE_POSITION_GOLD_COINS * userData.talentsAdd[22]);
            }
        }
        else
        {
            GlobalManager.changePositionGold = Consts.EXCHANGE_POSITION_GOLD_COINS;
        }

        // The hint is formatted with whichever cost was chosen above.
        exchangeHints.text = string.Format(GameData.getText("126"), GlobalManager.changePositionGold);
        exchangeHints.gameObject.SetActive(true);
        displayArrayButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// 机关：取消交换
    /// </summary>
    public void CancelExchange()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Lowers the flag and hides the hint; changeGem stays set until the next ChangePosition
        // call.
        ClickMethod.onlyClickMethod.changePositionStat = false;
        exchangeHints.gameObject.SetActive(false);
        displayArrayButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// 机关：全部晶体停止/开启
    /// </summary>
    public void StopGemAll()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // The flag flips first and is then copied to every placed gem, so all gems end in the same
        // state whatever each one's previous state was.
        if (gemAttackStop)
        {
            gemAttackStop = false;
            stopAll.gameObject.SetActive(false);
            startAll.gameObject.SetActive(true);
        }
        else
        {
            gemAttackStop = true;
            stopAll.gameObject.SetActive(true);
            startAll.gameObject.SetActive(false);
        }
        foreach (Gemstone gs in gc.totalSumgemstone)
        {
            gs.isAttackStopped = gemAttackStop;
        }
    }

    /// <summary>
    /// 攻击模式选择
    /// </summary>
    public void GemAttackModeAllPanel(bool isOpen)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gemAttackModeAllPanel.OPenPanel(isOpen);
    }

    /// <summary>
    /// 设置攻击模式
    /// </summary>
    /// <param name="gemAttackMode"></param>
    public void GemAttackModeAll(int gemAttackMode)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // The mode is saved so OnEnable can restore the label later. It is applied only to gems
        // placed now, cast directly from the int to GemAttackMode.
        UserData userData = GlobalManager.getUserData();
        userData.AllAttackMode = gemAttackMode;
        foreach (var item in gc.totalSumgemstone)
        {
            item.gemAttackMode = (GemAttackMode)gemAttackMode;
        }
        GlobalManager.saveUserData(userData);
        switch (userData.AllAttackMode)
        {
            case 0:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("367"));
                break;
            case 1:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("368"));
                break;
            case 2:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("369"));
                break;
            case 3:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("370"));
                break;
            case 4:
                allAttackModeText.text = string.Format(GameData.getText("459"), GameData.getText("371"));
                break;
        }
    }

    /// <summary>
    /// 晶体信息查看
    /// </summary>
    public void InformationGem()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // The panel is filled from the gem on the selected tile, and camera zooming is disabled by
        // setting prohibitZoomLens while it is open.
        gip.gameObject.SetActive(true);
        Floor f = GemstoneController.groundCurrent;
        gip.informationDisplay(f.gem.GetComponent<Gemstone>());
        gc.cm.prohibitZoomLens = true;
    }

    /// <summary>
    /// 打开界面控制
    /// </summary>
    public void OpenInformationPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        goj.gameObject.SetActive(true);
        goj.PageDisplay();
    }

    /// <summary>
    /// 打开概率界面
    /// </summary>
    public void OpenProbability(LiftingPanel lp)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // As in InformationGem, zooming is disabled before the panel is shown.
        gc.cm.prohibitZoomLens = true;
        lp.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示隐藏
    /// </summary>
    public void DisplayButton()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (isOpenButton)
        {
            got.gameObject.SetActive(false);
            isOpenButton = false;
        }
        else
        {
            got.gameObject.SetActive(true);
            isOpenButton = true;
        }
    }

    /// <summary>
    /// 游戏开始
    /// </summary>
    public void StartGame()
    {

    }

    /// <summary>
    /// 用完全部晶体，继续创建，但创建晶体数量减少
    /// </summary>
    public void TipsCreateGem()
    {
        // Resets the number of placements to BASE_PLACEMENT_NUMBER plus talentsAdd[6] (truncated),
        // records that number as the base, and returns to GameState.放置.
        UserData userData = GlobalManager.getUserData();
        gc.numberStones = Consts.BASE_PLACEMENT_NUMBER + (int)userData.talentsAdd[6];
        gc.numberStonesBase = gc.numberStones;
        gc.gs = GemstoneController.GameState.放置;
    }

    /// <summary>
    /// 提示游戏失败
    /// </summary>
    public void TipsFaill()
    {
        // Each enemy's Life is set to 0 before the failure screen is filled. fi receives the wave
        // minus one and the length of lines[0], and these fields are set before InformationDisplay
        // reads them.
        fi.gameObject.SetActive(true);
        foreach (var enemy in gc.enemySet)
        {
            enemy.Life = 0;
        }
        fi.wave = gc.wave - 1;
        fi.leng = lines[0].Count;
        fi.militar = 0;
        fi.revive = 10;
        fi.InformationDisplay();
        // Each enemy's hp object is destroyed along with the enemy, and the set is emptied
        // afterwards so the loop does not change the collection it is iterating.
        foreach (var item in gc.enemySet)
        {
            Destroy(item.hp.gameObject);
            Destroy(item.gameObject);
        }
        gc.enemySet.Clear();
    }

    /// <summary>
    /// 打开视角控制
    /// </summary>
    /// <param name="panel"></param>
    public void RotatingInterface(Image panel)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // isRotatingLens is set when the rotation panel opens and cleared in
        // StopRotatingInterface.
        cm.isRotatingLens = true;
        panel.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭视角控制
    /// </summary>
    /// <param name="panel"></param>
    public void StopRotatingInterface(Image panel)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        cm.isRotatingLens = false;
        panel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 开始新手引导
    /// </summary>
    public void CJ()
    {
        // Fixes the placement count at 2 before generating the guide round's gems.
        gc.numberStones = 2;
        gc.numberStonesBase = 2;
        gc.RandomGem();
        gc.CreateGem();
    }

    /// <summary>
    /// 保存预设
    /// </summary>
    public void BC()
    {
        // The floor IDs of this round's candidate gems become the only entry in baseMapPreset,
        // replacing anything stored before, and are then saved.
        List<int> floorIDs = new List<int>();
        foreach (Gemstone gem in gc.gemstone)
        {
            floorIDs.Add(gem.floor.ID);
        }
        UserData userData = GlobalManager.getUserData();
        userData.baseMapPreset.Clear();
        if (userData != null)
        {
            userData.baseMapPreset.Add(floorIDs);
            GlobalManager.saveUserData(userData);
        }
    }

    /// <summary>
    /// 显示预设
    /// </summary>
    public void XS(int id)
    {
        // Loads MazePresetData with ID 1 and puts a basePreset marker at height 0.1 on each
        // matching floor. These markers are not added to previewDisplayGameobject; previewDisplay
        // keeps the ID list instead.
        List<int> floorIDs = GameData.getSingleData<MazePresetData>(1).prwsetData;
        foreach (var item in floorIDs)
        {
            foreach (var floor in gc.gst)
            {
                if (floor.ID == item)
                {
                    GameObject sample = Instantiate(gc.basePreset);
                    sample.transform.SetParent(floor.transform);
                    sample.transform.localPosition = new Vector3(0, 0.1f, 0);
                }
            }
        }
        previewDisplay = floorIDs;
    }

    /// <summary>
    /// 路径显示
    /// </summary>
    public void PD()
    {
        UserData userData = GlobalManager.getUserData();
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Needs a purchased maze (non-zero) or a built maze (not -1); otherwise tip 150 is shown.
        // UseMazeCategory picks the source: 1 for purchased, 2 for built, 3 for network. Any other
        // category creates nothing but still sets ispd.
        if (userData.ChooseMazePurchase != 0 || userData.ChooseMazeBuild != -1)
        {
            if (!ispd)
            {
                switch (userData.UseMazeCategory)
                {
                    case 1:
                        if (userData.ChooseMazePurchase != 0)
                        {
                            CreatingMazePurchase(userData.ChooseMazePurchase);
                        }
                        break;

                    case 2:
                        if (userData.ChooseMazeBuild != -1)
                        {
                            CreatingMazeBuild(userData.ChooseMazeBuild);
                        }
                        break;
                    case 3:
                        CreatingMazeNetwork();
                        break;
                }
                ispd = true;
            }
            else
            {
                // A second press destroys every tracked marker and clears the flag, so PD toggles
                // the preview.
                DestructionMaze();
                ispd = false;
            }
        }
        else
        {
            DisplayTips(GameData.getText("150"));
        }
    }

    /// <summary>
    /// 创建购入迷宫预设
    /// </summary>
    public void CreatingMazePurchase(int id)
    {
        // Every floor in gc.gst is checked against every preset ID. Each match gets a basePreset
        // marker at local height 0.024, tracked for DestructionMaze. A duplicated ID creates a
        // duplicate marker.
        List<int> floorIDs = GameData.getSingleData<MazePresetData>(id).prwsetData;
        foreach (var item in floorIDs)
        {
            foreach (var floor in gc.gst)
            {
                if (floor.ID == item)
                {
                    GameObject sample = Instantiate(gc.basePreset);
                    sample.transform.SetParent(floor.transform);
                    sample.transform.localPosition = new Vector3(0, 0.024f, 0);
                    previewDisplayGameobject.Add(sample);
                    sample.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 创建建设迷宫预设
    /// </summary>
    public void CreatingMazeBuild(int id)
    {
        // Same marker placement as CreatingMazePurchase, but the IDs come from the user's saved
        // maze at index id in LabyrinthDataS.
        List<int> floorIDs = GlobalManager.getUserData().LabyrinthDataS[id].mazeIDs;
        foreach (var item in floorIDs)
        {
            foreach (var floor in gc.gst)
            {
                if (floor.ID == item)
                {
                    GameObject sample = Instantiate(gc.basePreset);
                    sample.transform.SetParent(floor.transform);
                    sample.transform.localPosition = new Vector3(0, 0.024f, 0);
                    previewDisplayGameobject.Add(sample);
                    sample.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 创建工厂迷宫预设
    /// </summary>
    public void CreatingMazeNetwork()
    {
        // Same marker placement, using the IDs in the user's NetworkMap.
        List<int> floorIDs = GlobalManager.getUserData().NetworkMap;
        foreach (var item in floorIDs)
        {
            foreach (var floor in gc.gst)
            {
                if (floor.ID == item)
                {
                    GameObject sample = Instantiate(gc.basePreset);
                    sample.transform.SetParent(floor.transform);
                    sample.transform.localPosition = new Vector3(0, 0.024f, 0);
                    previewDisplayGameobject.Add(sample);
                    sample.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// 销毁预设
    /// </summary>
    public void DestructionMaze()
    {
        // Destroys every marker the CreatingMaze* methods added, then clears the list so a later
        // PD call starts from empty.
        foreach (GameObject item in previewDisplayGameobject)
        {
            Destroy(item.gameObject);
        }
        previewDisplayGameobject.Clear();
    }

    /// <summary>
    /// 晶体简述面板
    /// </summary>
    /// <param name="gs"></param>
    /// <param name="isDis"></param>
    public void ShortInformationDisplay(Gemstone gs, bool isDis)
    {
        // The panel is shown only when gc.gemInformationDisplay is on and isDis is true. The text
        // is still filled while the panel is hidden, as long as gs is non-null.
        if (sidp != null)
        {
            if (gc.gemInformationDisplay)
            {
                sidp.gameObject.SetActive(isDis);
            }
            else
            {
                sidp.gameObject.SetActive(false);
            }
            if (gs != null)
            {
                string abbreviation = "";
                // A gem with a Code gets it in brackets before its title.
                if (gs.Code != null)
                {
                    abbreviation += "【" + gs.Code + "】 ";
                }
                sidp.gemName.text = abbreviation + gs.Title;
                // Layout is label, AttackForce, then AttackForceBase in parentheses followed by
                // each bonus that is non-zero, each in its own colour. For example, with only the
                // kill bonus set, the text reads "…(base+kill)".
                string attackText = GameData.getText("41") + gs.AttackForce + "(" + gs.AttackForceBase;
                if (gs.AttackForeAddition != 0)
                {
                    attackText += "<color=#FF6250FF>+" + gs.AttackForeAddition + "</color>";
                }
                if (gs.AttackForeAddKill != 0)
                {
                    attackText += "<color=#00EEFF>+" + gs.AttackForeAddKill + "</color>";
                }
                if (gs.AttackForeAddSeries != 0)
                {
                    attackText += "<color=#FFFF00>+" + gs.AttackForeAddSeries + "</color>";
                }
                if (gs.AllAttackForeAddition != 0)
                {
                    attackText += "<color=#FF00FF>+" + gs.AllAttackForeAddition + "</color>";
                }
                sidp.gemAttack.text = attackText + ")";
                // Speeds use two decimals ("f2"). The bonus and base are shown only when
                // AttackSpeedAddition is non-zero.
                string speedText = gs.AttackSpeed.ToString("f2");
                string baseSpeedText = gs.AttackSpeedBase.ToString("f2");
                if (gs.AttackSpeedAddition != 0)
                {
                    sidp.gemattSp.text = GameData.getText("42") + speedText
                        + "(" + baseSpeedText
                        + "<color=#FF6250FF>+" + gs.AttackSpeedAddition.ToString("f2") + "</color>" + ")";
                }
                else
                {
                    sidp.gemattSp.text = GameData.getText("42") + speedText;
                }
                // Categories 0, 1 and 2 map to texts 91, 92 and 93. Any other value leaves the
                // previous text in place.
                if (gs.AttackCategory == 0)
                    sidp.gemType.text = GameData.getText("91");

                if (gs.AttackCategory == 1)
                    sidp.gemType.text = GameData.getText("92");

                if (gs.AttackCategory == 2)
                    sidp.gemType.text = GameData.getText("93");
                // Picks the first recipe with syntheticConditions 0 whose partsMainID contains
                // this gem's ID. CompositeInformation then appends the parts list with the owned
                // parts coloured.
                List<TowerRecipeData> recipes = GameData.getAllData<TowerRecipeData>();
                synthesisBrief = "";
                foreach (var item in recipes)
                {
                    if (item.syntheticConditions == 0 && item.partsMainID.Contains(gs.ID))
                    {
                        CompositeInformation(item);
                        sidp.synthesizable.text = GameData.getText("98") + item.Title + synthesisBrief;
                        break;
                    }
                }
                if (synthesisBrief == "")
                {
                    sidp.synthesizable.text = GameData.getText("98") + GameData.getText("99");
                }
                synthesisBrief = "";
                // Looks up a recipe for the gem one level lower in the same category, only for
                // coded gems above level 1. gemsID holds that lower gem's ID.
                if (gs.Code != null && gs.level != 1)
                {
                    List<GemData> gemDatas = GameData.getAllData<GemData>();
                    gemsID = gemDatas.FirstOrDefault(a => a.level == gs.level - 1 && a.GemCategoryDataID == gs.GemCategoryDataID).ID;
                    foreach (var item in recipes)
                    {
                        if (item.syntheticConditions == 0 && item.partsMainID.Contains(gemsID))
                        {
                            CompositeInformation(item);
                            sidp.degradedSynthesis.text = GameData.getText("249") + item.Title + synthesisBrief;
                            break;
                        }
                    }
                }
                if (synthesisBrief == "")
                {
                    sidp.degradedSynthesis.text = GameData.getText("249") + GameData.getText("99");
                }
                synthesisBrief = "";
                // Looks up a recipe for the gem one level higher, only for coded gems below level
                // 5.
                if (gs.Code != null && gs.level < 5)
                {
                    List<GemData> gemDatas = GameData.getAllData<GemData>();
                    gemsID = gemDatas.FirstOrDefault(a => a.level == gs.level + 1 && a.GemCategoryDataID == gs.GemCategoryDataID).ID;
                    foreach (var item in recipes)
                    {
                        if (item.syntheticConditions == 0 && item.partsMainID.Contains(gemsID))
                        {
                            CompositeInformation(item);
                            sidp.upgradedSynthesis.text = GameData.getText("250") + item.Title + synthesisBrief;
                            break;
                        }
                    }
                }
                if (synthesisBrief == "")
                {
                    sidp.upgradedSynthesis.text = GameData.getText("250") + GameData.getText("99");
                }
                abbreviation = "";
                // Each ability ID is resolved through AbilityData to its AbilityCategoryData title
                // and shown in brackets; with no abilities, text 99 is shown.
                if (gs.AbilitysID != null && gs.AbilitysID.Length >= 1)
                {
                    for (int a = 0; a < gs.AbilitysID.Count(); a++)
                    {
                        AbilityCategoryData abilityCategory = GameData.getSingleData<AbilityCategoryData>(GameData.getSingleData<AbilityData>(gs.AbilitysID[a]).AbilityCategoryID);
                        abbreviation += "[" + abilityCategory.Title + "]";
                    }
                    sidp.gemSkill.text = GameData.getText("96") + abbreviation;
                }
                else
                {
                    sidp.gemSkill.text = GameData.getText("96") + GameData.getText("99");
                }
            }
        }
    }

    /// <summary>
    /// 合成进度简述
    /// </summary>
    /// <param name="trd"></param>
    public void CompositeInformation(TowerRecipeData trd)
    {
        // Collects each placed gem's Code, or its NameAbbreviation when Code is null, then lists
        // the recipe's partMain entries with the owned ones coloured. For example, parts [X, Y]
        // with only X owned produce "( <coloured X> Y )".
        synthes = new List<string>();
        synthesisBrief = "( ";
        foreach (Gemstone gem in gc.totalSumgemstone)
        {
            if (gem.Code != null)
            {
                synthes.Add(gem.Code);
            }
            else
            {
                synthes.Add(gem.NameAbbreviation);
            }
        }
        foreach (var item in trd.partMain)
        {
            if (synthes.Contains(item))
            {
                synthesisBrief += "<color=#FF5A39>" + item + "</color> ";
            }
            else
            {
                synthesisBrief += item + " ";
            }
        }
        synthesisBrief += ")";
    }

    /// <summary>
    /// 晶体重置
    /// </summary>
    public void GemPlacingReset()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Outside GameState.保留 and GameState.放置, JudgementState(2) only hides the reset button.
        if (JudgementState(2))
        {
            UserData userData = GlobalManager.getUserData();
            // Every candidate is destroyed and its tile state reset to 0; the ground display
            // objects are destroyed as well.
            foreach (Gemstone gs in gc.gemstone)
            {
                gc.RemoveGemName(gs);
                Floor f = gs.floor;
                Destroy(gs.gameObject);
                f.StateChange(0);
            }
            foreach (GameObject gobj in gc.groundDisplays)
            {
                Destroy(gobj.gameObject);
            }
            // Tiles whose stones CreateGem removed are regenerated with ID 0 before stoneWallS is
            // cleared.
            foreach (Floor f in gc.stoneWallS)
            {
                gc.LocationGeneratesGemstones(0, f);
            }
            gc.stoneWallS.Clear();
            gc.groundDisplays.Clear();
            gc.gemstone.Clear();
            gc.ReadGemstoneProgressID = 0;
            gc.numberStones = Consts.BASE_PLACEMENT_NUMBER + (int)userData.talentsAdd[6];
            gc.numberStonesBase = gc.numberStones;
            resetButton.gameObject.SetActive(false);
            // The progress message restarts at 0 out of the recomputed placement count.
            MessageDisplay(GameData.getText("147") + " " + 0 + "/"
            + gc.numberStones);
            gc.gs = GemstoneController.GameState.放置;
            CloseButtonGroup();
            // GuidancePreset receives lines[0] after Pathfinding has run.
            gc.Pathfinding();
            gc.GuidancePreset(lines[0]);
        }
    }

    /// <summary>
    /// 打开广告界面
    /// </summary>
    public void DisplayBuyBlood()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Each call flips buyBooldImage between shown and hidden, based on its current active
        // state.
        if (buyBooldImage.gameObject.activeInHierarchy)
        {
            buyBooldImage.gameObject.SetActive(false);
        }
        else
        {
            buyBooldImage.gameObject.SetActive(true);
        }
    }

}
