/*
 * Holds one CustomMapModel's fields for display, and ShowMap chooses the info line by list type.
 * ModifyMap passes the row to the network scene's edit box. DownloadMap registers a download with
 * the server by ID. UseMap fetches the map by MapId and saves its stone floor IDs as the active
 * maze.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 网络迷宫列表的一行（我上传的、我下载的、网络迷宫）
/// </summary>
public class WebMapPreset : MonoBehaviour
{
    public Text titleText;
    public Text descriptionText;
    public Text lengthText;
    public Text informationText;
    [System.NonSerialized]
    public int ID;
    [System.NonSerialized]
    public int MapId;
    [System.NonSerialized]
    public string Title;
    [System.NonSerialized]
    public string Description;
    [System.NonSerialized]
    public string Length;
    /// <summary>
    /// 上架状态，见 DataNode.LabyrinthForSale
    /// </summary>
    [System.NonSerialized]
    public int Status;
    [System.NonSerialized]
    public int DownCount;
    [System.NonSerialized]
    public string Author;
    [System.NonSerialized]
    public string CreateTime;
    [System.NonSerialized]
    public SelfBuiltLabyrinthPanel selfBuiltLabyrinthPanel;

    /// <summary>
    /// 显示这一行：1 我上传的（下载次数），2 我下载的（作者），3 网络迷宫（作者、下载次数）
    /// </summary>
    public void ShowMap(int type)
    {
        titleText.text = Title;
        descriptionText.text = Description;
        lengthText.text = Length;
        // Any other type leaves informationText unchanged.
        switch (type)
        {
            case 1:
                // For example, DownCount 12 and CreateTime T give "12  T", with two spaces between
                // the parts.
                informationText.text = DownCount + "  " + CreateTime;
                break;
            case 2:
                informationText.text = Author + "  " + CreateTime;
                break;
            case 3:
                informationText.text = Author + "  " + DownCount + "  " + CreateTime;
                break;
        }
    }

    /// <summary>
    /// 我上传的迷宫的修改按钮：打开修改框（标题、描述、上架状态）
    /// </summary>
    public void ModifyMap()
    {
        selfBuiltLabyrinthPanel.networkScene.OpenPanel(ID, Title, Description, Status);
    }

    /// <summary>
    /// 网络迷宫的下载按钮：记到我下载的迷宫里，成功后打开那一页；失败时显示服务器的原因
    /// </summary>
    public void DownloadMap()
    {
        // Downloads go by the listing's ID, while UseMap later sends MapId from the download list.
        Communication.ResponseBase responseBase = ApiManager.DownloadNetworkMapData(ID, GlobalManager.getUserData().UserId);
        // A null reply shows nothing: no tip and no page change.
        if (responseBase != null && responseBase.Result)
        {
            selfBuiltLabyrinthPanel.OpenInterface(2);
        }
        else if (responseBase != null)
        {
            selfBuiltLabyrinthPanel.umc.DisplayTips(responseBase.ErrorMsg, 0.0f);
        }
    }

    /// <summary>
    /// 我下载的迷宫的使用按钮：向服务器要这张地图，石头所在的地板 ID 记进 UserData.NetworkMap，战斗里的路径显示（UIController.PD）画它的石块
    /// </summary>
    public void UseMap()
    {
        var data = ApiManager.ApplicationDownloadMapData(MapId);
        // On failure nothing is saved and no tip appears, unlike in DownloadMap.
        if (data != null && data.Result)
        {
            UserData userData = GlobalManager.getUserData();
            // The JSON must be an array of ints. UseMazeCategory 3 then selects this network map
            // over the purchased maze (1) or a self-built one (2).
            userData.NetworkMap = LitJson.JsonMapper.ToObject<System.Collections.Generic.List<int>>(data.MapData);
            userData.UseMazeCategory = 3;
            GlobalManager.saveUserData(userData);
        }
    }
}
