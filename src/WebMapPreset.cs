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
        switch (type)
        {
            case 1:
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
}
