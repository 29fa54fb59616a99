/*
 * Drives the daily welfare panel: an ad-rewarded sign-in, a lucky draw, four entry rewards
 * unlocked by CustomsCount, and an ad-count bonus. Each claim is stored as a flag in
 * UserData.WelfareReceives (index 0 sign-in, 1 the limited-time draw, 2–5 entry rewards).
 * RefreshTimeAchievements zeroes these flags and CustomsCount once GlobalManager.welfareTime moves
 * past the stored UserData.WelfareTime. Ad-backed rewards go through WelfareClick, which sets
 * HeadlinesAds.adsFinished to the matching reward method before starting the ad. After each claim,
 * RefreshPanel rebuilds button, mask and claimed-label visibility from those flags, and
 * RefreshDisplay decides whether the red-dot hint shows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WelfarePanel : MonoBehaviour
{
    public UIMainController umc;

    public GameObject content;

    /// <summary>
    /// The four lists run in parallel, but RefreshPanel maps flags to fixed positions: buttons 3–6
    /// and masks 0–3 belong to the entry rewards, button 7 to the draw, and mask 4 to the ad-count
    /// bonus.
    /// </summary>
    public List<GameObject> wefareImgs = new List<GameObject>();//福利图片
    public List<GameObject> wefareBtns = new List<GameObject>();//福利按钮；集合顺序对应上方集合顺序
    public List<GameObject> wefareMasks = new List<GameObject>();//遮罩；集合顺序对应上方集合顺序
    public List<GameObject> wefareTexs = new List<GameObject>();//已领取；集合顺序对应上方集合顺序

    public GameObject raffleDrawPanel;//抽奖界面
    public GameObject drawPanel;//未开启的面板

    public Image drawIconImage;//抽中的物品的图片
    public Text drawCountText;//抽中的物品的数量

    //抽奖图片
    public Sprite diamondsSprict;//钻石
    public Sprite greenLeafSprict;//绿叶币

    public GameObject limitMethodPanel;//可见;上限显示
    public GameObject networkBarrierPanel;//可见;网络阻断显示

    public Image welfareTipsImage;//福利页面中的小红点

    /// <summary>
    /// Counts the images active after a refresh and is used to size the scroll content.
    /// </summary>
    private int visibleImageCount;//可使用宽度的关卡数

    /// <summary>
    /// drawType and drawCount are set by LuckDrawMethod and read by CloseDraw, so CloseDraw pays
    /// whatever the last roll chose.
    /// </summary>
    private int drawType;//抽奖的类型：0=钻石、1=绿叶币
    private int drawCount;//抽奖的数量
    /// <summary>
    /// 刷新面板
    /// </summary>
    public void RefreshPanel()
    {
        UserData u = GlobalManager.getUserData();
        //先关闭按钮
        for (int i = 0; i < wefareBtns.Count; i++)
        {
            wefareBtns[i].gameObject.SetActive(false);
        }

        if (u.WelfareReceives[0] == 0)//0领取游戏签到红包;
        {
            wefareTexs[0].SetActive(false);
            wefareBtns[0].SetActive(true);//播放广告的时候完成，领取+20红包
            // The second sign-in button appears only while ads can play; both sign-in buttons stay
            // hidden once flag 0 is set.
            if (HeadlinesAds.headlinesAds.isAds)
                wefareBtns[1].SetActive(true);//点击完成，领取+10红包
        }
        else
        {
            wefareTexs[0].SetActive(true);
        }

        if (u.WelfareReceives[1] == 0)//1限时优惠
        {
            wefareBtns[7].SetActive(true);
            wefareTexs[1].SetActive(false);
        }
        else
        {
            wefareBtns[7].SetActive(false);
            wefareImgs[1].SetActive(true);
            wefareTexs[1].SetActive(true);
        }

        if (u.WelfareReceives[2] == 0)//2入场奖励大洋
        {
            // Each entry reward's mask lifts once CustomsCount reaches its threshold (30, 40, 50
            // and 60 for flags 2–5); for example, CustomsCount 45 unmasks only the first two,
            // while every unclaimed claim button is shown regardless.
            if (u.CustomsCount >= 30)
            {
                wefareMasks[0].SetActive(false);
            }
            else
            {
                wefareMasks[0].SetActive(true);
            }

            wefareBtns[3].SetActive(true);
            wefareTexs[2].SetActive(false);
        }
        else
        {
            wefareTexs[2].SetActive(true);//领取好了
            wefareMasks[0].SetActive(false);//不显示遮罩
        }

        if (u.WelfareReceives[3] == 0)//3入场奖励白金
        {
            if (u.CustomsCount >= 40)
            {
                wefareMasks[1].SetActive(false);
            }
            else
            {
                wefareMasks[1].SetActive(true);
            }

            wefareBtns[4].SetActive(true);
            wefareTexs[3].SetActive(false);
        }
        else
        {
            wefareTexs[3].SetActive(true);//领取好了
            wefareMasks[1].SetActive(false);//不显示遮罩
        }

        if (u.WelfareReceives[4] == 0)//4入场奖励紫金
        {
            if (u.CustomsCount >= 50)
            {
                wefareMasks[2].SetActive(false);
            }
            else
            {
                wefareMasks[2].SetActive(true);
            }

            wefareBtns[5].SetActive(true);
            wefareTexs[4].SetActive(false);
        }
        else
        {
            wefareTexs[4].SetActive(true);//领取好了
            wefareMasks[2].SetActive(false);//不显示遮罩
        }

        if (u.WelfareReceives[5] == 0)//5入场奖励红巧
        {
            if (u.CustomsCount >= 60)
            {
                wefareMasks[3].SetActive(false);
            }
            else
            {
                wefareMasks[3].SetActive(true);
            }

            wefareBtns[6].SetActive(true);
            wefareTexs[5].SetActive(false);
        }
        else
        {
            wefareMasks[3].SetActive(false);//不显示遮罩
            wefareTexs[5].SetActive(true);//领取好了
        }

        // The limit panel is shown here and hidden again below when there is no network.
        limitMethodPanel.gameObject.SetActive(true);

        // A welfareTime of 0 is treated as offline: every welfare image is hidden except index 2.
        if (GlobalManager.welfareTime == 0)//没有连接网络
        {
            for (int i = 0; i < wefareImgs.Count; i++)
            {
                wefareImgs[i].SetActive(false);//不显示红包礼物和LED条
            }
            wefareImgs[2].SetActive(true);//显示红包礼物
        }

        // Mask 4 lifts when at least one ad pass is stored; LimitMethod resets the count to 0.
        if (u.NumberPassesAds >= 1)
        {
            wefareMasks[4].SetActive(false);
        }
        else
        {
            wefareMasks[4].SetActive(true);
        }

        visibleImageCount = 0;
        // Reachability is checked on every refresh, separately from the welfareTime test above.
        if (Application.internetReachability == NetworkReachability.NotReachable)//没有相连接上网络
        {
            limitMethodPanel.gameObject.SetActive(false);
            networkBarrierPanel.gameObject.SetActive(true);
        }
        else
        {
            networkBarrierPanel.gameObject.SetActive(false);
        }
        //首先将宽度增加
        for (int i = 0; i < wefareImgs.Count; i++)
        {
            // activeInHierarchy counts an image only when its parents are active as well.
            if (wefareImgs[i].activeInHierarchy)
                visibleImageCount++;
        }
        // Each visible image adds 123.5 units of height; for example, 4 visible images give a
        // content height of 494, and the width delta stays 0.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, visibleImageCount * 123.5f);

        // The red dot is recomputed from the same flags so that it matches the panel.
        RefreshDisplay();
    }

    /// <summary>
    /// 用于按钮的得到（制作挂载）
    /// </summary>
    /// <param name="welfareT">welfareT为1、表示签到；为2则表示限时优惠，为3表示抽奖；为4表示次数上限次数上限额外给予2粒钻石（并且每日首次奖励）</param>
    public void WelfareClick(int welfareT)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        // Only the completion callback is chosen here; the reward is granted by that method, not
        // by the click. Values other than 1–4 leave adsFinished as previously assigned.
        if (welfareT == 1)//这个是游戏签到
        {
            HeadlinesAds.headlinesAds.adsFinished = AdsSignInMethod;//播放任务广告结束之后的操作
        }
        if (welfareT == 2)//这个是限时优惠
        {
            HeadlinesAds.headlinesAds.adsFinished = LimitedTimeMethod;//播放任务广告结束之后的操作

        }
        if (welfareT == 3)//这个是开启随机抽奖界面（初次的）
        {
            HeadlinesAds.headlinesAds.adsFinished = LuckDrawMethod;//播放任务广告结束之后的操作

        }
        if (welfareT == 4)//这个是游戏次数上限
        {
            HeadlinesAds.headlinesAds.adsFinished = LimitMethod;//播放任务广告结束之后的操作
        }

        if (HeadlinesAds.headlinesAds.isAds)
        {
            HeadlinesAds.headlinesAds.PlayerAds();
        }
        else//无广告播放状态
        {
            UserData u = GlobalManager.getUserData();
            umc.DisplayTips(GameData.getText("330"));//无广告播放
        }
    }

    /// <summary>
    /// +10钻石
    /// </summary>
    public void SignInMethod()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        UserData u = GlobalManager.getUserData();

        // Setting the flag before saving persists the claim, and RefreshPanel then hides the
        // sign-in buttons.
        u.WelfareReceives[0] = 1;//完成游戏签到

        GemDataUser.gemDataUser.DiamondsCoinDisPlay(10);//增加钻石

        GlobalManager.saveUserData(u);

        umc.DisplayTips("+10" + GameData.getText("151"));

        RefreshPanel();
    }

    /// <summary>
    /// 播放完任务广告
    /// </summary>
    void AdsSignInMethod()
    {
        UserData u = GlobalManager.getUserData();

        // Same flow as SignInMethod, but it runs as the ad callback and pays 20 diamonds instead
        // of 10.
        u.WelfareReceives[0] = 1;//完成游戏签到

        GemDataUser.gemDataUser.DiamondsCoinDisPlay(20);//增加钻石
        GlobalManager.saveUserData(u);
        umc.DisplayTips("+20" + GameData.getText("151"));
        RefreshPanel();
    }

    /// <summary>
    /// 限时优惠（炸弹包）
    /// </summary>
    void LimitedTimeMethod()
    {
        // No reward or flag changes here; it only redraws the panel.
        RefreshPanel();
    }

    /// <summary>
    /// 随机抽奖
    /// </summary>
    public void FreeLuckDrawMethod()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//播放按钮音效

        LuckDrawMethod();
        // The flag is set only in memory; it is written to storage when OpenDraw saves the user
        // data.
        GlobalManager.getUserData().WelfareReceives[1] = 1;//抽奖过了
    }

    /// <summary>
    /// 随机抽取奖励
    /// </summary>
    void LuckDrawMethod()
    {
        // The integer Range excludes its maximum, so roll takes one of 201 equally likely values
        // from 0 to 200.
        int roll = Random.Range(0, 201);
        // Bands: 0–50 (51 values) gives 10 diamonds and 51–100 (50 values) gives 30 green-leaf
        // coins, then the bands shrink to 35, 35, 10, 10, 5 and 5 values for larger prizes; for
        // example, roll 172 falls in 171–180 and gives 50 diamonds.
        if (roll <= 50)//0,50
        {
            drawType = 0;
            drawCount = 10;//10钻石
        }
        else if (roll <= 100)
        {
            drawType = 1;
            drawCount = 30;//30绿叶币
        }
        else if (roll <= 135)
        {
            drawType = 0;
            drawCount = 20;//20钻石
        }
        else if (roll <= 170)
        {
            drawType = 1;
            drawCount = 60;//60绿叶币
        }
        else if (roll <= 180)
        {
            drawType = 0;
            drawCount = 50;//50钻石
        }
        else if (roll <= 190)
        {
            drawType = 1;
            drawCount = 150;//150绿叶币
        }
        else if (roll <= 195)
        {
            drawType = 0;
            drawCount = 100;//100钻石
        }
        else
        {
            drawType = 1;
            drawCount = 300;//300绿叶币
        }

        if (drawType == 0)
        {
            drawIconImage.sprite = diamondsSprict;
        }
        else
        {
            drawIconImage.sprite = greenLeafSprict;
        }

        // Only the result is shown here; nothing is paid until CloseDraw runs.
        drawCountText.text = drawCount.ToString();
        raffleDrawPanel.SetActive(true);
        // drawPanel stays hidden until OpenDraw shows it.
        drawPanel.SetActive(false);
    }

    public void OpenDraw()//抽中奖之后未开启的礼物界面按钮挂载 -->
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//播放按钮音效

        // Saves the current user data, including any draw flag set by FreeLuckDrawMethod, before
        // revealing the prize.
        GlobalManager.saveUserData(GlobalManager.getUserData());

        drawPanel.SetActive(true);
    }

    public void CloseDraw()//抽中奖之后已开启的按钮挂载 -->
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//播放按钮音效

        // Pays the prize from the last LuckDrawMethod call; diamonds and green-leaf coins use
        // separate currency methods and tip texts.
        if (drawType == 0)
        {
            GemDataUser.gemDataUser.DiamondsCoinDisPlay(drawCount);//增加钻石
            umc.DisplayTips("+" + drawCount + GameData.getText("151"));
        }
        else
        {
            GemDataUser.gemDataUser.GreenLeafCoinDisPlay(drawCount);
            umc.DisplayTips("+" + drawCount + GameData.getText("318"));
        }

        RefreshPanel();

        raffleDrawPanel.SetActive(false);//关-->抽奖界面
    }

    /// <summary>
    /// 在广告回调播放完毕的方法，打开广告之后，
    /// </summary>
    public void LimitMethod()//点击上方的数字方块之后所进行的广告回调函数
    {
        UserData u = GlobalManager.getUserData();
        // Resetting the count to 0 re-masks this bonus and removes its share of the red dot until
        // passes build up again.
        u.NumberPassesAds = 0;

        umc.DisplayTips("+2" + GameData.getText("151"));

        GlobalManager.saveUserData(u);
        GemDataUser.gemDataUser.DiamondsCoinDisPlay(2);//增加钻石
        RefreshPanel();
    }

    /// <summary>
    /// 领取入场奖励 _--> 挂载
    /// </summary>
    /// <param name="id">0：大洋、1：白金、2：紫金、3：红巧</param>
    public void CustomsReward(int id)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//播放按钮音效

        UserData u = GlobalManager.getUserData();
        // Entry reward ids 0–3 map to flags 2–5; for example, id 1 sets WelfareReceives[3] and
        // pays Consts.ENTRY_AWARD[1].
        u.WelfareReceives[2 + id] = 1;//领取
        GlobalManager.saveUserData(u);
        GemDataUser.gemDataUser.DiamondsCoinDisPlay(Consts.ENTRY_AWARD[id]);//增加钻石
        umc.DisplayTips("+" + Consts.ENTRY_AWARD[id] + GameData.getText("151"));
        RefreshPanel();
    }

    /// <summary>
    /// 打开面板_--> 挂载
    /// </summary>
    public void OpenPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//播放按钮音效

        // The draw result panel is closed so that reopening the welfare panel does not show an old
        // prize.
        raffleDrawPanel.SetActive(false);//关-->抽奖界面

        gameObject.SetActive(true);

        // RefreshTime runs first so that a new day's reset is in place before RefreshPanel reads
        // the flags.
        RefreshTime();
        RefreshPanel();
    }

    /// <summary>
    /// 刷新日期
    /// </summary>
    void RefreshTime()
    {
        // Read as an integer in yyyyMMdd form, a later day is always a larger number, so a simple
        // less-than detects a new day.
        int newDate = int.Parse(System.DateTime.Now.ToString("yyyyMMdd"));//转成当前时间年月日的数字
        if (GlobalManager.welfareTime < newDate)//记录的时间早于今天
        {
            // The stored time then comes from ApiManager, not from the local clock, before the
            // daily flags are reset.
            GlobalManager.welfareTime = ApiManager.AcquisitionTime();//获取时间
            RefreshTimeAchievements();
        }
    }

    /// <summary>
    /// 关闭面板_--> 挂载
    /// </summary>
    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);//播放按钮音效

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新时间成就
    /// </summary>
    public void RefreshTimeAchievements()
    {
        UserData u = GlobalManager.getUserData();
        //防止报错
        if (u.WelfareReceives == null || u.WelfareReceives.Length == 0)
        {
            u.WelfareReceives = new int[6];
        }

        // When the global time is later than the user's stored time, the user adopts it and every
        // claim flag plus CustomsCount is zeroed, reopening all daily rewards; an equal or earlier
        // time changes nothing.
        if (int.Parse(GlobalManager.welfareTime.ToString()) - int.Parse(u.WelfareTime.ToString()) > 0)
        {
            u.WelfareTime = GlobalManager.welfareTime;
            u.CustomsCount = 0;//清理这个数据
            for (int i = 0; i < u.WelfareReceives.Length; i++)//清零
            {
                u.WelfareReceives[i] = 0;
            }
        }

        // The red dot is recomputed before the user data is saved.
        RefreshDisplay();

        GlobalManager.saveUserData(u);
    }

    /// <summary>
    /// 刷新角标是否展示
    /// </summary>
    public void RefreshDisplay()
    {
        // The dot starts hidden, and any single qualifying condition below turns it on; with no
        // network it stays hidden.
        welfareTipsImage.gameObject.SetActive(false);
        if (Application.internetReachability == NetworkReachability.NotReachable)//没有相连接上网络
        {
            return;//没有网络，则一律不展示小红点提示
        }

        UserData u = GlobalManager.getUserData();
        if (u.WelfareReceives[0] == 0 || u.WelfareReceives[1] == 0)//签到领取礼物； 福利广告
        {
            welfareTipsImage.gameObject.SetActive(true);
        }
        if (u.NumberPassesAds >= 1)//超光
        {
            welfareTipsImage.gameObject.SetActive(true);
        }
        // Entry rewards count only when they are unclaimed and their CustomsCount threshold is
        // met, matching the mask logic in RefreshPanel.
        if (u.WelfareReceives[2] == 0)//30
        {
            if (u.CustomsCount >= 30)
            {
                welfareTipsImage.gameObject.SetActive(true);
            }
        }
        if (u.WelfareReceives[3] == 0)//40
        {
            if (u.CustomsCount >= 40)
            {
                welfareTipsImage.gameObject.SetActive(true);
            }
        }
        if (u.WelfareReceives[4] == 0)//50
        {
            if (u.CustomsCount >= 50)
            {
                welfareTipsImage.gameObject.SetActive(true);
            }
        }
        if (u.WelfareReceives[5] == 0)//60
        {
            if (u.CustomsCount >= 60)
            {
                welfareTipsImage.gameObject.SetActive(true);
            }
        }
    }
}
