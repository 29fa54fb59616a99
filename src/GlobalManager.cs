/*
 * Holds static state shared across scenes, such as language, game mode, gem bonuses and user data,
 * along with helpers that use it. The save is cached in userData: getUserData loads it through
 * GameData.getData on first use, and saveUserData writes through GameData.saveData and replaces
 * the cached reference. Callers therefore change the returned object and then save it. The class
 * also switches scenes, either directly or through a loading scene that reads loadingSceneName. It
 * sends rank updates on a background delegate call, pads talent arrays to match the talent table,
 * reloads language data and maps gem IDs to model numbers.
 */
using System;
using System.Collections.Generic;
using RangerGame;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 全局管理器
/// </summary>
public class GlobalManager
{
    /// <summary>
    /// Signature used by recordData to run updateData asynchronously.
    /// </summary>
    public delegate void AsyncEventHandler(int userID, string rankColumn, int rankValue);

    /// <summary>
    /// 角色id
    /// </summary>
    public static int characterID = 0;

    /// <summary>
    /// 是否正在加载场景
    /// </summary>
    public static bool isLoadProgress = false;

    /// <summary>
    /// 要加载的场景的名称
    /// </summary>
    public static string loadingSceneName = "Main";

    /// <summary>
    /// 全局的当前语言
    /// </summary>
    public static LanguageCategory language = LanguageCategory.English;

    /// <summary>
    /// 游戏模式
    /// </summary>
    public static GameMode gameMode = GameMode.Normal;

    /// <summary>
    /// 全部宝石加成
    /// </summary>
    public static float GemAllAddition = 0.0f;

    /// <summary>
    /// 宝石传递数据
    /// </summary>
    public static float[] GemSeriesAddition;

    /// <summary>
    /// 宝石连击组数统计
    /// </summary>
    public static int GemSeriesCound = 0;

    /// <summary>
    /// 领主目标
    /// </summary>
    public static Unit GhostTarget;

    /// <summary>
    /// 领主次数
    /// </summary>
    public static int GhostTimes;

    /// <summary>
    /// 速度减慢
    /// </summary>
    public static float velocitySlowdown = 1.0f;

    /// <summary>
    /// 结算倍率，默认10%
    /// </summary>
    public static float settlementRate = 0.1f;

    /// <summary>
    /// 调整位置需要的钻石数
    /// </summary>
    public static int changePositionGold = Consts.EXCHANGE_POSITION_GOLD_COINS;

    /// <summary>
    /// 福利时间
    /// </summary>
    public static int welfareTime;

    /// <summary>
    /// 残局的MODID
    /// </summary>
    public static int modifLabyrinthID = -1;

    /// <summary>
    /// 暂停
    /// </summary>
    public static int seathPause = 0;

    /// <summary>
    /// 守家宝石击中次数
    /// </summary>
    public static int gemsTheWall = 0;

    /// <summary>
    /// 游戏文字<9>等框
    /// </summary>
    public static int gemTextPrompt = 0;

    /// <summary>
    /// 天赋使用状态
    /// </summary>
    public static bool talentUsageStatus = false;

    /// <summary>
    /// 判断安装微信
    /// </summary>
    public static bool  judgingInstallationWechat=false;

    /// <summary>
    /// 开启次数
    /// </summary>
    public static int openCount = 0;
    /// <summary>
    /// 购买商品的状态
    /// </summary>
    public static bool purchaseStatus = false;

    /// <summary>
    /// 竞技场波数
    /// </summary>
    public static int competitiveWavenumber;

    /// <summary>
    /// 新手手势引导
    /// </summary>
    public static int noviceGestureGuideCount = 0;

    /// <summary>
    /// 游戏时间倍率
    /// </summary>
    public static int gameTimeMultiple = 0;


    /// <summary>
    /// 初始摄像头数据
    /// </summary>
    public static PerspectiveContent perspectivecontent;


    /// <summary>
    /// 玩家的用户数据，用引用传递的方式来操作，这样用的比较简单
    /// </summary>
    public static UserData userData = null;

    /// <summary>
    /// 重置刷新数据
    /// </summary>
    public static void RestartRefreshingData()
    {
        // Clears PurchaseGoldCoins on the cached save object and writes the save at once.
        var userData = GlobalManager.getUserData();
        userData.PurchaseGoldCoins = 0;
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 场景切换
    /// </summary>
    /// <param name="sceneName"></param>
    public static void loadScene(string sceneName)
    {
        // Loads the scene synchronously, replacing the current one.
        SceneManager.LoadScene(sceneName);
    }

    /// <summary>
    /// 上报数据
    /// </summary>
    public static void recordData(int userID, string rankColumn, int rankValue)
    { 
        // BeginInvoke runs updateData on a pool thread with no callback. The caller returns at
        // once and never learns the outcome.
        new AsyncEventHandler(updateData).BeginInvoke(userID, rankColumn, rankValue, null, null);
    }

    private static void updateData(int userID, string rankColumn, int rankValue)
    {
        // Any exception from the API call is swallowed, so a failed upload is silent.
        try
        {
            ApiManager.Update(userID, rankColumn, rankValue, Consts.RANK_VERSION);
        }
        catch (Exception e)
        {

        }
    }

    /// <summary>
    /// 加载中，同时加载一个场景-异步
    /// </summary>
    /// <param name="sceneName"></param>
    public static void loadSceneLoading(string sceneName)
    {
        // Stores the target scene before loading "LoadingScene". Navigate.Start, for example,
        // reads this name and loads that scene.
        loadingSceneName = sceneName;
        SceneManager.LoadScene("LoadingScene");
    }

    /// <summary>
    /// 得到用户数据
    /// </summary>
    /// <returns></returns>
    public static UserData getUserData()
    {
        // If no save file exists, getData returns null and userData stays null, so the next call
        // reads the disk again.
        if (userData == null)
            userData = GameData.getData<UserData>();
        return userData;
    }

    /// <summary>
    /// 用户数据
    /// </summary>
    /// <param name="userData"></param>
    public static void saveUserData(UserData userData)
    {
        // Writes to disk first and then swaps the cache. saveData swallows errors, so the cache is
        // updated even if the write failed.
        GameData.saveData<UserData>(userData);
        GlobalManager.userData = userData;
    }

    /// <summary>
    /// 更新用户数据
    /// </summary>
    public static void UpdateUserData()
    {
        // Reads the userData field directly, not getUserData, so the save must already be loaded.
        // The talent arrays are indexed in the same order as the talent table.
        List<TalentData> allTalents = GameData.getAllData<TalentData>();

        // When the arrays are missing or empty, three arrays of zeros are allocated, sized to the
        // table.
        if (userData.talents == null || userData.talents.Length == 0)
        {
            userData.talents = new int[allTalents.Count];
            userData.talentsState = new int[allTalents.Count];
            userData.talentsAdd = new float[allTalents.Count];
        }else if (userData.talents.Length < allTalents.Count)
        {
            // When the table has grown, existing entries are copied and the rest are zero-filled.
            // For example, 3 saved talents and 5 table rows give arrays of 5 with indices 3 and 4
            // set to 0. Saved arrays at least as long as the table are left unchanged.
            // talentsState and talentsAdd are read at the same indices as talents.
            int[] newTalents = new int[allTalents.Count];
            int[] newTalentsState = new int[allTalents.Count];
            float[] newTalentsAdd = new float[allTalents.Count];
            for (int i = 0; i < allTalents.Count; i++)
            {
                if (userData.talents.Length>i)
                {
                    newTalents[i] = userData.talents[i];
                    newTalentsState[i] = userData.talentsState[i];
                    newTalentsAdd[i] = userData.talentsAdd[i];
                }
                else
                {
                    newTalents[i] = 0;
                    newTalentsState[i] = 0;
                    newTalentsAdd[i] = 0.0f;
                }
            }
            userData.talents = newTalents;
            userData.talentsState = newTalentsState;
            userData.talentsAdd = newTalentsAdd;
        }


        // Equipped talents always use 6 slots. A fresh set starts with state 1 in slot 0 and 0 in
        // every other slot.
        if (userData.EquiTalents == null || userData.EquiTalents.Length == 0 || userData.EquiTalentsState == null
                || userData.EquiTalentsState.Length == 0)
        {
            // 装备天赋
            userData.EquiTalents = new int[6];
            userData.EquiTalentsState = new int[] { 1, 0, 0, 0, 0, 0 };
        }
        else if (userData.EquiTalents.Length < 6)
        {
            // Pads shorter saves to 6 slots. The loop overwrites every state slot, so each slot
            // ends with its saved value if one exists and 0 otherwise.
            int[] newEquiTalents = new int[6];
            int[] newEquiTalentsState = new int[] { 1, 0, 0, 0, 0, 0 };
            for (int i = 0; i < 6; i++)
            {
                if (userData.EquiTalents.Length > i)
                {
                    newEquiTalents[i] = userData.EquiTalents[i];
                }
                else
                {
                    newEquiTalents[i] = 0;
                }
                if (userData.EquiTalentsState.Length > i)
                {
                    newEquiTalentsState[i] = userData.EquiTalentsState[i];
                }
                else
                {
                    newEquiTalentsState[i] = 0;
                }
            }
            userData.EquiTalents = newEquiTalents;
            userData.EquiTalentsState = newEquiTalentsState;
        }
    }

    /// <summary>
    /// 装备天赋
    /// </summary>
    public int[] EquiTalents { get; set; }

    /// <summary>
    /// 装备天赋状态
    /// </summary>
    public int[] EquiTalentsState { get; set; }

    /// <summary>
    /// 刷新数据
    /// </summary>
    public static void RefreshScene()
    {
        // Dropping both GameData caches makes the next lookups reload in the current language. The
        // first I18NText.Reset below therefore rebuilds the text table.
        GameData.dicTextData = null;
        GameData.dataCache.Clear();
        // FindObjectsOfType returns only active objects. Inactive I18NText components pick up the
        // new text when their OnEnable runs.
        I18NText[] texts = UnityEngine.Object.FindObjectsOfType<I18NText>();
        if (texts != null && texts.Length > 0)
        {
            foreach (I18NText text in texts)
            {
                text.Reset();
            }
        }

        // Clearing the controller makes Purchaser.IsInitialized return false, so
        // InitializePurchasing runs again after the scene reload.
        Purchaser.m_StoreController = null;
        SceneManager.LoadScene("BattleScene2");
    }

    /// <summary>
    /// 根据宝石ID获取模型编号
    /// </summary>
    public static float GetGemModelID(int gemID,int istype)
    {
        // The result is chosen by gemID band (≤103, ≤201, ≤299, above) and by istype. istype 1
        // gives the band index 0–3. istype 2 gives gemID minus a band offset from Consts, split
        // again at 188, 286 and 384. istype 3 gives a per-band constant from Consts. Any other
        // istype returns 0. In the first band, istype 2 returns gemID itself and istype 3 returns
        // 1. For example, gemID 150 with istype 1 gives 1, and with istype 2 gives 150 −
        // ONE_STAR_DIFFERENCE_A.
        float modelID = 0; 
        if (gemID <= 103)
        {
            switch (istype)
            {
                case 1:
                    modelID = 0;
                    break;
                case 2:
                    modelID = gemID;
                    break;
                case 3:
                    modelID = 1;
                    break;
            }
        }
        else if (gemID <= 201)
        {
            switch (istype)
            {
                case 1:
                    modelID = 1;
                    break;
                case 2:
                    if (gemID <= 188)
                    {
                        modelID = gemID - Consts.ONE_STAR_DIFFERENCE_A;
                    }
                    else
                    {
                        modelID = gemID - Consts.ONE_STAR_DIFFERENCE_B;
                    }

                    break;
                case 3:
                    modelID = Consts.ONE_STAR_ATTACK;
                    break;
            }
        }
        else if (gemID <= 299)
        {
            switch (istype)
            {
                case 1:
                    modelID = 2;
                    break;//宝石1模型编号
                case 2:
                    if (gemID <= 286)
                    {
                        modelID = gemID - Consts.TWO_STAR_DIFFERENCE_A;
                    }
                    else
                    {
                        modelID = gemID - Consts.TWO_STAR_DIFFERENCE_B;
                    }

                    break;//宝石套2模型编号
                case 3:
                    modelID = Consts.TWO_STAR_ATTACK;
                    break;//符号结晶模型编号
            }
        }
        else
        {
            switch (istype)
            {
                case 1:
                    modelID = 3;
                    break;//宝石1模型编号
                case 2:
                    if (gemID <= 384)
                    {
                        modelID = gemID - Consts.THREE_STAR_DIFFERENCE_A;
                    }
                    else
                    {
                        modelID = gemID - Consts.THREE_STAR_DIFFERENCE_B;
                    }

                    break;//宝石套2模型编号
                case 3:
                    modelID = Consts.THREE_STAR_ATTACK;
                    break;//符号结晶模型编号
            }
        }

        return modelID;
    }
}
