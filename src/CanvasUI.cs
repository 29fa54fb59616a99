/*
 * Connects the maze editor's buttons to EditingController: placing, deleting and clearing stones,
 * switching view, saving the maze under a name and leaving the editor. It shows the place or
 * remove button for the current choice. It refreshes the stone count and route length labels from
 * the controller's collections. Leaving skips the confirmation prompt only after a save has been
 * made through this component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CanvasUI : MonoBehaviour
{
    public EditingController ec;//石块控制器

    public Text displayMazeName;
    public InputField mazeName;
    public Image mazePreservationPanel;

    public Tips tips;


    public Text stoneNumber;//宝石放置数量
    public Text mazeLeng;//宝石移动距离




    //放置按钮
    public Button btn_Place;
    //删除按钮
    public Button btn_Remove;
    //记录保存
    private int keepRecords = 0;



    #region 功能方法
    //控制按钮显示
    public void DisplayButton(int choice)
    {
        //什么都不操作
        switch (choice)
        {
            // Choice 1 hides both buttons, 2 shows only place and 3 shows only remove. Any other
            // value leaves them unchanged.
            case 1:
                btn_Place.gameObject.SetActive(false);
                btn_Remove.gameObject.SetActive(false);
                break;
            //生成操作
            case 2:
                btn_Place.gameObject.SetActive(true);
                btn_Remove.gameObject.SetActive(false);
                break;
            case 3:
                btn_Place.gameObject.SetActive(false);
                btn_Remove.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// 清除重写
    /// </summary>
    public void ClearStones()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);


        // Stones are cleared only after the player confirms text 298. Cancelling does nothing.
        TipsUtils.ShowConifrmPanel(GameData.getText("298"), () =>
        {
            ec.ClearStones();
            return;
        }, () =>
        {
            return;
        }, true);
    }

    /// <summary>
    /// 摆放石块
    /// </summary>
    public void CreatingStones()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Both buttons are hidden after placing, but unlike DeleteStones, the count labels are not
        // refreshed here.
        ec.CreatingStones();
        DisplayButton(1);
    }

    /// <summary>
    /// 删除摆放石块
    /// </summary>
    public void DeleteStones()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        ec.DeleteStones();
        StoneNumberRefreshData();
        MazeLengRefreshData();
        DisplayButton(1);
    }



    /// <summary>
    /// 保存迷宫判断
    /// </summary>
    public void PreservationLabyrinth()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        UserData userData = GlobalManager.getUserData();

        mazePreservationPanel.gameObject.SetActive(true);

        // Shows the save panel with the saved name of the maze at GlobalManager.modifLabyrinthID.
        displayMazeName.text = userData.LabyrinthDataS[GlobalManager.modifLabyrinthID].name;
    }


    /// <summary>
    /// 保存迷宫数据
    /// </summary>
    public void PreservationLabyrinthData()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

        ec.PreservationLabyrinth(mazeName.text);
        mazePreservationPanel.gameObject.SetActive(false);
        // Records that a save happened, so ReturnHomePage then leaves without asking.
        keepRecords = 1;
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        mazePreservationPanel.gameObject.SetActive(false);
    }


    /// <summary>
    /// 返回主场景
    /// </summary>
    public void ReturnHomePage()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // Without a save through this component, leaving first asks for confirmation with text
        // 264.
        if (keepRecords == 1)
        {
            ec.ReturnHomePage();
        }
        else
        {

            TipsUtils.ShowConifrmPanel(GameData.getText("264"), () =>
            {
                ec.ReturnHomePage();
                return;
            }, () =>
            {
                return;
            }, true);

        }

    }

    /// <summary>
    /// 切换编辑器视角
    /// </summary>
    public void SwitchingPerspective()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        ec.SwitchingPerspective();


    }

    public void DisplayTips(string tipText)
    {
        // A new Tips copy is made for each message and parented with worldPositionStays false, so
        // it keeps its local layout under this canvas.
        Tips tips = Instantiate(this.tips);
        tips.transform.SetParent(transform, false);
        tips.tips = tipText;
        tips.isMove = true;

    }
    #endregion

    #region 刷新数据
    /// <summary>
    /// 刷新石块放置数量
    /// </summary>
    public void StoneNumberRefreshData()
    {
        // Shows the number of entries in ec.stoneAggregates, and MazeLengRefreshData likewise
        // shows the count of ec.floorRoutes.
        stoneNumber.text = ec.stoneAggregates.Count.ToString();
    }

    /// <summary>
    /// 刷新距离
    /// </summary>
    public void MazeLengRefreshData()
    {
        mazeLeng.text = ec.floorRoutes.Count.ToString();
    }
    #endregion
}
