/*
 * One row in the local list of player-built mazes, tied by mazeld to a slot in
 * UserData.LabyrinthDataS. Its buttons choose the maze for play, start an upload with the maze's
 * length and stone floor IDs, or delete it after the panel's confirm box. Using and deleting both
 * save the data and reopen page 0 of the panel, which refreshes the list.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 自建迷宫列表（本地页签）的一行
/// </summary>
public class SelfBuiltMazeDataPreset : MonoBehaviour
{
    public Text mazeName;
    public Text mazeLeng;
    /// <summary>
    /// 迷宫在 UserData.LabyrinthDataS 里的下标
    /// </summary>
    [System.NonSerialized]
    public int mazeld;
    [System.NonSerialized]
    public SelfBuiltLabyrinthPanel selfBuiltLabyrinthPanel;

    /// <summary>
    /// 行的样式：1 普通，2 正在使用（名字用商店的高亮色）
    /// </summary>
    public void LabyrinthType(int type)
    {
        if (type == 2)
        {
            // The colour string is a format pattern with {0} for the name. The text is rewritten
            // in place, so each call wraps the name again.
            mazeName.text = string.Format(selfBuiltLabyrinthPanel.sp.colour, mazeName.text);
        }
    }

    /// <summary>
    /// 使用这个迷宫：战斗里的路径显示（UIController.PD）画它的石块
    /// </summary>
    public void ButtonUseMaze()
    {
        UserData userData = GlobalManager.getUserData();
        // UseMazeCategory 2 selects a self-built maze and ChooseMazeBuild names its slot;
        // ButtonDeleteMaze resets them to 1 and -1.
        userData.UseMazeCategory = 2;
        userData.ChooseMazeBuild = mazeld;
        GlobalManager.saveUserData(userData);
        selfBuiltLabyrinthPanel.OpenInterface(0);
    }

    /// <summary>
    /// 上传按钮：打开上传框，带上迷宫的长度和石头所在的地板 ID（与 UserData.NetworkMap 同样的 List&lt;int&gt;，JSON）
    /// </summary>
    public void UploadMaze()
    {
        // The list is indexed without a range check, so mazeld must point at a slot that holds a
        // maze.
        UserLabyrinthData data = GlobalManager.getUserData().LabyrinthDataS[mazeld];
        selfBuiltLabyrinthPanel.localScene.OpenPanel(data.leng.ToString(), LitJson.JsonMapper.ToJson(data.mazeIDs));
    }

    /// <summary>
    /// 删除按钮：记下这一行，打开迷宫面板里的确认框，确认后由 DefinitionBoxPanel 调 ButtonDeleteMaze
    /// </summary>
    public void DeleteMaze()
    {
        selfBuiltLabyrinthPanel.mazeData = this;
        selfBuiltLabyrinthPanel.GetComponentInChildren<DefinitionBoxPanel>(true).ShowPanel();
    }

    /// <summary>
    /// 删除这个迷宫。槽位置空而不移除，其它迷宫的下标（ChooseMazeBuild）不变；删的是正在使用的迷宫时改回购买的迷宫
    /// </summary>
    public void ButtonDeleteMaze()
    {
        UserData userData = GlobalManager.getUserData();
        if (mazeld < 0 || mazeld >= userData.LabyrinthDataS.Count)
        {
            return;
        }
        userData.LabyrinthDataS[mazeld] = null;
        if (userData.ChooseMazeBuild == mazeld)
        {
            userData.ChooseMazeBuild = -1;
            userData.UseMazeCategory = 1;
        }
        GlobalManager.saveUserData(userData);
        selfBuiltLabyrinthPanel.OpenInterface(0);
    }
}
