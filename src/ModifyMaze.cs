/*
 * Edits an uploaded maze's title, description and shelf state in a popup over a mask. OpenPanel
 * must run first, because it stores the map ID and current values that ModifyMazeData falls back
 * on before sending them through ApiManager.
 */
using UnityEngine;
using UnityEngine.UI;
using static DataNode;

public class ModifyMaze : MonoBehaviour
{
    public Image baskMask;

    public InputField title;
    public InputField describe;
    public Toggle onShelf;
    public Toggle ofShelf;
    private int mapID;

    private string mapTitle;
    private string mapDescribe;
    private int shelf;
    public SelfBuiltLabyrinthPanel selfBuiltLabyrinthPanel;
    public void OpenPanel(int id,string titleText,string describeText,int shelfState)
    {
        baskMask.gameObject.SetActive(true);
        gameObject.SetActive(true);
        title.text = titleText;
        describe.text = describeText;
        mapID = id;
        mapTitle = titleText;
        mapDescribe = describeText;
        shelf = shelfState;
        // Only the private_use and public1 states set the toggles; any other state leaves them as
        // they were.
        switch (shelf)
        {
            case (int)LabyrinthForSale.private_use:
                onShelf.isOn = false;
                ofShelf.isOn = true;
                break;
            case (int)LabyrinthForSale.public1:
                onShelf.isOn = true;
                ofShelf.isOn = false;
                break;
        }
    }

    // 关闭悬浮框
    public void ClosePanel()
    {
        baskMask.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
    public void ModifyMazeData()
    {
        UserData userData = GlobalManager.getUserData();
        // If both toggles are on, ofShelf is checked last and wins, giving private_use.
        if (onShelf.isOn)
        {
            shelf = (int)LabyrinthForSale.public1;
        }
        if (ofShelf.isOn)
        {
            shelf = (int)LabyrinthForSale.private_use;
        }
        // An empty field keeps the value passed to OpenPanel.
        if(title.text != "")
        {
            mapTitle = title.text;
        }
        if(describe.text != "")
        {
            mapDescribe = describe.text;
        }
        // On success the popup closes, the list reopens with OpenInterface(1) and text 506 is
        // shown. On failure the popup stays open and text 507 is shown.
        if (ApiManager.ModifyUploadMapData(mapID,mapTitle, mapDescribe, shelf).Result)
        {
            
            ClosePanel();
            selfBuiltLabyrinthPanel.OpenInterface(1);
            selfBuiltLabyrinthPanel.umc.DisplayTips(GameData.getText("506"), 0);
        }
        else
        {
            selfBuiltLabyrinthPanel.umc.DisplayTips(GameData.getText("507"), 0);

        }
    }
}
