/*
 * Runs the first-game tutorial. Awake turns it on only when the save's IsStart is still off.
 * Update then advances round each time the floor that guideGridID names for the current step holds
 * a gem or stone. FingerDisplay and GuidelineDisplay place the finger button and the arrow over a
 * step's floor through PointAt, which converts the floor's world position to screen space.
 * EndingGuidelines and NewFingerEnding hide the guide and save IsStart as on, so later games skip
 * the tutorial.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 新手引导面板：按 guideGridID 里的地块一步步指引玩家
/// </summary>
public class NewFingerGuidePanel : MonoBehaviour
{
    /// <summary>
    /// 是否正在新手引导
    /// </summary>
    public bool isNewFingerGuide;
    /// <summary>
    /// 每轮出怪结束时是否用箭头和文字指出下一步的地块
    /// </summary>
    public bool isNewFingerSpeed;
    public Button groundSelectionButton;   //选地块按钮
    public Button newFingerGuideButton;    //引导手指
    public Image guideArrow;               //引导箭头
    public Text guidanceInformation;       //引导文字
    public string[] guideLanguage;         //引导文字的 key
    public int[] guideGridID;              //每一步引导的地块ID
    public int round;                      //当前引导步
    public int ground;                     //当前指向的地块步

    private void Awake()
    {
        // 还没开始过游戏的玩家（IsStart 为 0）走新手引导；第一次开局时 ReadProgress 调 NewFingerEnding 记下 IsStart
        UserData userData = GlobalManager.getUserData();
        // A missing save leaves the guide off rather than forcing it on.
        isNewFingerGuide = userData != null && userData.IsStart == (int)StatusType.Off;
    }

    /// <summary>
    /// 玩家在这一步指引的地块上放了宝石：引导进到下一步，显示着的箭头跟到那一步的地块
    /// </summary>
    private void Update()
    {
        // The check runs every frame but moves round at most one step per frame. Once round
        // reaches guideGridID.Length, the guide stops advancing.
        if (isNewFingerGuide && guideGridID != null && round < guideGridID.Length && GemstoneController.gc != null)
        {
            Floor floor = GemstoneController.gc.FindGround(guideGridID[round]);
            if (floor != null && (floor.elementCategory == Floor.FloorCategory.Gem || floor.elementCategory == Floor.FloorCategory.Stone))
            {
                round++;
                // The arrow follows only if it is already shown, so an arrow that other code has
                // hidden is not brought back here.
                if (guideArrow.gameObject.activeSelf)
                {
                    GuidelineDisplay(round);
                }
            }
        }
    }

    /// <summary>
    /// 把引导手指放到第 i 步的地块上
    /// </summary>
    public void FingerDisplay(int i)
    {
        PointAt(newFingerGuideButton.transform, i);
        newFingerGuideButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// 把引导箭头放到第 step 步的地块上
    /// </summary>
    public void GuidelineDisplay(int step)
    {
        // ground records which step the arrow points at, while round tracks how far the player has
        // got.
        ground = step;
        PointAt(guideArrow.transform, step);
        guideArrow.gameObject.SetActive(true);
    }

    /// <summary>
    /// 已留下的宝石里是否有可以合成的
    /// </summary>
    public bool JudgementSynthesis()
    {
        GemstoneController gc = GemstoneController.gc;
        if (gc == null)
        {
            return false;
        }
        foreach (Gemstone gem in gc.totalSumgemstone)
        {
            // Returns at the first gem flagged for either kind of synthesis.
            if (gem.isSynthesis || gem.isSupersynthesis)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 引导步骤走完：结束新手引导
    /// </summary>
    public void EndingGuidelines()
    {
        isNewFingerGuide = false;
        isNewFingerSpeed = false;
        NewFingerEnding();
    }

    /// <summary>
    /// 新手阶段结束：关掉引导的显示，记下玩家已经开始过游戏（IsStart）
    /// </summary>
    public void NewFingerEnding()
    {
        groundSelectionButton.gameObject.SetActive(false);
        newFingerGuideButton.gameObject.SetActive(false);
        guideArrow.gameObject.SetActive(false);
        guidanceInformation.gameObject.SetActive(false);
        UserData userData = GlobalManager.getUserData();
        // Saving only when IsStart actually changes means later calls do not write the save again.
        if (userData != null && userData.IsStart != (int)StatusType.On)
        {
            userData.IsStart = (int)StatusType.On;
            GlobalManager.saveUserData(userData);
        }
    }

    // 界面元素移到第 step 步地块的屏幕位置
    private void PointAt(Transform target, int step)
    {
        // An out-of-range step or a missing controller leaves the element where it was, so callers
        // can pass a round past the last step without error.
        if (GemstoneController.gc == null || guideGridID == null || step < 0 || step >= guideGridID.Length)
        {
            return;
        }
        Floor floor = GemstoneController.gc.FindGround(guideGridID[step]);
        if (floor != null)
        {
            target.position = Camera.main.WorldToScreenPoint(floor.transform.position);
        }
    }
}
