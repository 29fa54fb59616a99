/*
 * Holds one player's saved profile: account fields, currencies, purchases, talents, settings and
 * progress. The constructor sets default settings and seeds the stone, ground and route purchase
 * lists with the same IDs it selects in ChooseStone, ChooseGround and ChooseMazePurchase, so the
 * default choices start as owned. Gemstone reads talentsAdd[1] and AttackPowerLevel, and Enemy
 * reads talentsAdd[3] and talentsAdd[20].
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class UserData
{
    public int ID { get; set; }
    public string DeviceID { get; set; }   
    public string Name { get; set; }
    public string Password { get; set; }
    public string ImageName { get; set; }
    public int IsStart { get; set; }
    public int IsLua { get; set; }
    public bool IsScore { get; set; }
    public int IsMusic { get; set; }
    public int IsSound { get; set; }
    public int GameMode { get; set; }
    public int NoviceGemMode { get; set; }
    public int IsReward { get; set; }
    //已经购买背景
    public int ISBuyingSlates { get; set; }
    //已经购买路线
    public int ISBuyingSeries { get; set; }
    public int PassScene { get; set; }
    public int WeChatShare { get; set; }
    public int PassLevel { get; set; }
    public int Level { get; set; }
    public int MazeLength { get; set; }
    public int Damage { get; set; }
    public int Experience { get; set; }

    public int CurrencyGold { get; set; }
    public int CurrencyGem { get; set; }
    public int CurrencyBone { get; set; }

    public int NoticeCount { get; set; }

    /// <summary>
    /// These auto-properties have no initializer, so they stay null until assigned. The list fields
    /// below start as empty lists.
    /// </summary>
    public List<UserHeroData> Heros { get; set; }
    public List<int> GemCategorys { get; set; }
    public List<int> Recipes { get; set; }
    public List<UserPropData> Props { get; set; }
    public List<int> PurchaseGems = new List<int>();
    public List<int> PurchaseStone = new List<int>();
    public List<int> PurchaseMaze = new List<int>();
    public List<int> PurchaseGroud = new List<int>();
    public List<int> Achievementfinishs = new List<int>();
    public List<int> AchievementReceives = new List<int>();
    /// <summary>
    /// AttackPowerLevel is read as a percentage in Gemstone, so the limit of 20 allows at most a
    /// 20% base bonus.
    /// </summary>
    public int AttackPowerLevelUpper = 20;
    public int AttackSpeedLevelUpper = 20;
    public int AttackRangeLevelUpper = 20;
    public int IsRemoveAds { get; set; }
    public int progressState { get; set; }
    public int PurchaseProbability { get; set; }
    public List<RecordContent> RecordS = new List<RecordContent>();
    /// <summary>
    /// Sets CurrencyGem to number outright, with no subtraction, so the argument becomes the new
    /// balance.
    /// </summary>
    public void DiamondsConsumption(int number) {
        CurrencyGem=number;
    }
    /// <summary>
    /// 跳过广告剩余次数
    /// </summary>
    public int NumberPassesAds { get; set; }

    public List<UserLabyrinthData> LabyrinthDataS = new List<UserLabyrinthData>();
    public List<int> NetworkMap = new List<int>();
    public int AttackPowerLevel { get; set; }
    public int AttackSpeedLevel { get; set; }
    public int AttackRangeLevel { get; set; }
    public int Military { get; set; }
    /// <summary>
    /// 复苏请求次数
    /// </summary>
    public int ResurrectionsNumber { get; set; }
    //钻石名称是否出现为1，关闭为无
    public int DoesGemstoneNameAppear { get; set; }
    /// <summary>
    /// 右侧是否显示钻石信息
    /// </summary>
    public int GemInformationDisplay { get; set; }
    /// <summary>
    /// 音乐保持屏幕常亮
    /// </summary>
    public int RetainingScreenDisplay { get; set; }
    /// <summary>
    /// 钻石发光效果
    /// 0为关闭，1为一种，2为两种
    /// </summary>
    public int ISLuminousEfficiency { get; set; }
    //钻石画质
    public int GemPictureQuality { get; set; }
    //显示统计信息
    public int StatisticalInformation { get; set; }
    //布局指示
    public int GuidancePresupposition { get; set; }
    //暂停功能
    public int DeathPause { get; set; }
    //宝石卡墙功能
    public int GemsTheWall { get; set; }
    //宝石说明提示
    public int GemTextPrompt { get; set; }
    //画面视角
    public int VisualAngle { get; set; }
    public float CameraSize { get; set; }

    public string GameStartTime { get; set; }
    //玩家对宝石取的名称
    public string GemName { get; set; }
    //记录玩家最大波数
    public int WaveMax { get; set; }
    //记录玩家最大的系列
    public int MazeMax { get; set; }

    public UserData()
    {
       ResurrectionsNumber = 0;
        // A new profile starts with 4 ad skips.
        NumberPassesAds = 4;
        ChooseStone = 1;
        ChooseGround = 2;
        ChooseMazePurchase = 1;
        GemInformationDisplay = 1;
        RetainingScreenDisplay = 1;
        ISLuminousEfficiency = 1;
        GemPictureQuality = 1;
        StatisticalInformation = 1;
        DoesGemstoneNameAppear = 1;
        GuidancePresupposition = 1;
        // ChooseMazeBuild starts at -1, unlike the other selections, which start at IDs present in
        // their purchase lists.
        ChooseMazeBuild = -1;
        VisualAngle = 1;
        // The default camera size is 54.
        CameraSize = 54;
        ISBuyingSlates = 0;
        ISBuyingSeries = 0;
        GemName = "";
        WaveMax = 0;
        MazeMax = 0;
        AllAttackMode = 1;
        //宝石说明提示
        GemTextPrompt = 1;

        // These seeds match ChooseStone 1, ChooseGround 2 and ChooseMazePurchase 1 set above.
        PurchaseStone.Add(1);
        PurchaseGroud.Add(2);
        PurchaseMaze.Add(1);
        UseMazeCategory = 1;
    }

    public int UserId { get; set; }
    public List<int> gemNumber = new List<int>();
    /// <summary>
    /// The talent arrays start null. talentsAdd must be assigned before Gemstone or Enemy index
    /// into it.
    /// </summary>
    public int[] talents { get; set; }
    public int[] talentsState { get; set; }
    public float[] talentsAdd { get; set; }
    public int[] EquiTalents = new int[5];
    /// <summary>
    /// There are five equipped-talent slots, and only the first starts with state 1.
    /// </summary>
    public int[] EquiTalentsState = new[] { 1, 0, 0, 0, 0 };
    public int WelfareTime { get; set; }
    /// <summary>
    /// There are six welfare-receive flags, all starting at 0.
    /// </summary>
    public int[] WelfareReceives = new int[6];
    public int CustomsCount { get; set; }
    public string VersionNumber { get; set; }
    public int UseMazeCategory;
    public int ChooseMazePurchase;//使用的路线
    public int ChooseMazeBuild;
    public int ChooseMazeNetwork;
    public int ChooseGround;
    public int ChooseStone;
    public int Language = 1;
    public int RefreshTimes { get; set; }
    public DateTime RefreshTime { get; set; }
    public string CharacterName { get; set; }
    public string CharacterID { get; set; }
    public int CharacterAge { get; set; }
    public int CharacterType { get; set; }
    public float CharacterTime { get; set; }
    public int CharacterPlay { get; set; }
    public int CharacterPlayTime { get; set; }
    public int PurchaseGoldCoins { get; set; }
    public Progress progress = new Progress();
    /// <summary>
    /// 怪物属性-1:防御-2:伤害，3-持续时间,4-复活时间,5-冷却时间,6-额外物品掉落几率
    /// </summary>
    public List<long> monsterAttributes = new List<long>();
    /// <summary>
    /// baseMapPreset is a list of int rows, starting empty.
    /// </summary>
    public List<List<int>> baseMapPreset = new List<List<int>>();

    public int AllAttackMode { get; set; }
    public int ChallengeID { get; set; }
    public int ChallengeType { get; set; }
}

/// <summary>
/// One record entry: a time stored as text and the wave reached.
/// </summary>
public class RecordContent
{
    public string rexordTime { get; set; }
    public int rexordWave { get; set; }
}
public class UserHeroData
{
    public int ID { get; set; }
    public int Level { get; set; }
    public int Experience { get; set; }
    public bool IsBattle { get; set; }
}

public class UserPropData
{
    public int ID { get; set; }
    public int Quantity { get; set; }
}

/// <summary>
/// A saved maze: its route IDs, a name and leng.
/// </summary>
public class UserLabyrinthData
{
    public List<int> mazeIDs = new List<int>();
    public string name;
    public int leng;
}
