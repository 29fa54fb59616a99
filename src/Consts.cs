/// <summary>
/// Holds the game's tuning values, identifiers and tables as one class of constants and static
/// arrays. `const` members are compiled into each caller, so changing one means rebuilding every
/// assembly that reads it. The `static` arrays are ordinary mutable fields that can be changed at
/// runtime. The arrays are read by index, so their lengths bound the valid indexes: for example,
/// `EXPERIENCE_STORE` has 30 entries (0..29) and `UNLOCK_PRICE_GIFTED_SLOT` has 5.
/// </summary>
public class Consts {

    //概率购买次数
    public const int PROBABILISTIC_PURCHASE_TIMS = 1;
	/// <summary>
	/// This switch, like the int switches that follow it, is set to 0.
	/// </summary>
	public const int HUNDRED_PERCENT_PLACE = 0; //关闭百分百出造塔

	/// <summary>
	/// 点击买号返还
	/// </summary>
	public const int FIVE_HUNDRED_COLORS = 0;

	/// <summary>
	/// 神装购买
	/// </summary>
	public const int FIXED_FIVE_COLORS = 0;

	/// <summary>
	/// 免费使用
	/// </summary>
	public const int FREE_USE = 0;

	/// <summary>
	/// 游戏时限
	/// </summary>
	public const float GAME_LIMIT_TIME = 10200;//单位秒

	/// <summary>
	/// 防沉迷开关
	/// </summary>
	public const int WHETHER_PREVENT_ADDICTION = 0;

	public const float MONSTER_HP = 0.9f;
	//最大金币购买
	public const int MAXIMUM_GOLD_PURCHASE = 10000;
	//钻石增益攻击力	
	public const int DIAMOND_INCREASE_ATTACK = 10;
    //金币交换宝石位置获胜金币
	public const int EXCHANGE_POSITION_GOLD_COINS = 200;
	//齿轮栅格
	public const int GEAR_GRID_COUNT = 6;
	//最大宝石刷新次数	
	public const int MAX_GEME_REFRESH_TIMES = 1000;
	//表情转换比例	
	public const float CONVERSION_RATIO = 0.02f;
	//支付方式	
	public const PaymentMode PAYMENT_MODE = PaymentMode.本地安卓;
	/// <summary>
	/// Payment and advertising modes are enum constants, so the mode in use is fixed for the whole
	/// build.
	/// </summary>
	public const AdvertisingMode ADVERTISING_MODE = AdvertisingMode.头条广告;
	
	//经验池6600最低30级
	public static int[] EXPERIENCE_STORE = { 250, 300, 350, 400, 450, 500, 550, 600, 650, 750, 850, 950, 1050, 1150, 1250, 1350, 1450, 1550, 1650, 1800, 2000, 2250, 2550, 2900, 3300, 3750, 4250, 4800, 5400, 6000 };

	//宝石级别由1星到3星
	public static float[] GEM_SCALE_UP_RATIOS = { 0.8f, 0.88f, 0.97f, 1.07f, 1.17f, 1.35f, 1.17f, 1.23f, 1.29f, 1.45f };
	//宝石进阶晋升级数	
	public const int UPGRADE_LEVEL_STARS = 3;
	//宝石进阶升星数	
	public const int NUMBER_ASCENDING_STARS = 2;
	//同星级之间宝石差值
	public const int STAR_DIFFERENCE = 85;
    //1-1星差值
    public const int ONE_STAR_DIFFERENCE_A= 103;
    /// <summary>
    /// In each star tier, the B difference is 5 below A: 103/98, 201/196 and 299/294.
    /// </summary>
    public const int ONE_STAR_DIFFERENCE_B = 98;
    //1-1增加攻击
    public const float ONE_STAR_ATTACK = 0.6f;
    //2-2星差值
    public const int TWO_STAR_DIFFERENCE_A = 201;
    /// <summary>
    /// Both A and B rise by 98 per tier; for example, 201 − 103 = 98 and 196 − 98 = 98.
    /// </summary>
    public const int TWO_STAR_DIFFERENCE_B = 196;
    //2-2增加攻击
    public const float TWO_STAR_ATTACK=0.36f;
    //3-3星差值
    public const int THREE_STAR_DIFFERENCE_A = 299;
    /// <summary>
    /// The attack bonuses are 0.6, 0.6² = 0.36 and 0.6³ = 0.216, so each tier's bonus is 0.6 times
    /// the previous one.
    /// </summary>
    public const int THREE_STAR_DIFFERENCE_B = 294;
    //3-3增加攻击
    public const float THREE_STAR_ATTACK = 0.216f;
    //广告奖励宝石钻石
    public static int[] ADVERTISING_AWARDS_GEM = { 5, 2, 3, 4, 5, 6, 7, 8 };
	//开槽价格
	public static int[] UNLOCK_PRICE_GIFTED_SLOT = { 188, 288, 438, 638, 1088 };
	//基础金币
	public const int BASIC_GOLD_COIN = 400;
	//基础生命值
	public const int BASAL_BLOOD_VOLUME = 30;
	//基础可放块数
	public const int BASE_PLACEMENT_NUMBER = 5;

	//基础购买生命量	
	public const int BASE_BUYING_BLOOD_VOLUME = 10;

	//复活消耗	
	public static int[] RESURRECTION_CONSUMPTION = { 2, 4, 8, 16 };

	//入场奖励1血2金3钻石4宝石
	public static int[] ENTRY_AWARD = { 2, 5, 9, 15 };
	//游戏版本	
	public const string GAME_VERSION = "v1.1.5.001";
	//友盟ID
	public const string UMENG_ID = "YOUR_UMENG_APP_KEY";
	//渠道
	public const string UMENG_QD = "AppStore";
	//游戏ID	
	public const string GAME_ID = "gemtowerdefense3d";
	//天梯
	public const string RANK_WAVE = "RankWave";
	public const string RANK_MAZE = "RankMaze";
	/// <summary>
	/// `RANK_VERSION` is an int kept beside the two rank key strings.
	/// </summary>
	public const int RANK_VERSION = 6;

	//头条ID		
	public const string HEADLINES_APP_ANDROID_ID = "YOUR_ANDROID_APP_ID";
	/// <summary>
	/// Android and iOS each have their own app id and video slot id, so callers must pick the pair
	/// that matches the platform.
	/// </summary>
	public const string HEADLINES_APP_IOS_ID = "YOUR_IOS_APP_ID";
	public const string HEADLINES_VIDO_ANDROID_ID = "YOUR_ANDROID_VIDEO_SLOT_ID";
	public const string HEADLINES_VIDO_IOS_ID = "YOUR_IOS_VIDEO_SLOT_ID";
	//buff持续时间
	public const float ADVERTISEMENT_BUFF_TIME = 1200;
	//最小攻击间隔	
	public const float MIN_ATTACK_INTERVAL = 0.4f;
	//攻速	
	public const float ATTACK_RATE = 0.1f;

	//装备总数	
	public const int EQUIPMENT_NUMBER = 6;
	/// <summary>
	/// 一共50波怪物
	/// </summary>	
	public const int MAX_WAVE = 50;
	/// <summary>
	/// 怪物波次 间隔
	/// </summary>
	public const float WAVE_SPAW_INTERVAL = 0f; //怪物间隔时间
	/// <summary>
	/// 怪物出生间隔时间
	/// </summary>
	public const float SPAW_INTERVAL = 1;
	/// <summary>
	/// 怪物数量
	/// </summary>
	public const int MONSTER_PER_WAVE =10;

	//缓存敌人的检测范围
	public const float COLLECTION_SCOPE = 0.8f;
	//攻击范围
	public const float SCOPE_RANGE = 1;
	//拾取金币区域半径	
	public const float GOLD_COIN_PICKU_PAREA = 1;
	/// <summary>
	/// 技能冷却时间
	/// </summary>
	public const float MINIMUM_COOLING_TIME = 10;

	/// <summary>
	/// 摇杆操作字段
	/// </summary>
	public const string ROCKER_TYPE = "RockerControl";
	/// <summary>
	/// 操作字段
	/// </summary>
	public const string OPERATION = "Operation";
	/// <summary>
	/// 开始第一个怪物的时间
	/// </summary>
	public const float INITIAL_STRANGE_TIME = 5; //第一波怪生成的时间
	/// <summary>
	/// 怪物死后下一波怪物出现的间隔时间
	/// </summary>
	public const float STRANGE_INTERVAL_BETWEEN_DEATH = 90; //怪物死后下一波怪物出现的间隔
	/// <summary>
	/// 玩家初始金币数
	/// </summary>
	public const int START_COIN_COUNT = 400;
    //页面大小
    public const int PAGE_SIZE = 10;
    public const string APPLE_APP_STORE = "YOUR_APPLE_GAME_ID";
    public const string GOOGLE_PLAY_STORE = "YOUR_GOOGLE_GAME_ID";
    /// <summary>
    /// The placement name is a plain string, separate from the per-store ids above.
    /// </summary>
    public const string MY_PLACEMENT_ID = "rewardedVideo";
    //小丑文案
    public static string[] TIPS_COLOR = { "<color=#0D9503FF>", "<color=#2966F5FF>", "<color=#FF35F8FF>" };

    //可以叠加score的debuff
    public static BuffCategory[] SuperposableBuffS = { BuffCategory.减防, BuffCategory.毒攻 };

    //总路径，行走路径编号
    public static int[] FLIGHT_PATH_IDS = new int[] { 1061, 1028, 995,962,929,
        929, 896,863,830,797,764,731,698,665,632,599,566,533,533,
        534,535,536,537,538,539,540,541,542,543,544,545,546,547,548,
        549,550,551,552,553,554,555,556,557,557,
        590,623,656,689,722,755,788,821,854,887,920,953,953,
        952,951,950,949,948,947,946,945,944,943,942,941,941,
        908,875,842,809,776,743,710,677,644,611,578,545,512,
        479,446,413,380,347,314,281,248,215,182,149,149,
        150,151,152,153,154,155,156,157,158,159,160,161,162,
        163,164,165};

    //全局继承的技能
    public static int[] GLOBLE_UNIT_ABILITYS = { 99,100 };
}
