/*
 * Dialog for uploading a user-built maze. OpenPanel shows it, clears the inputs and keeps the maze
 * length and map data. UploadMazeData then sends these together with the title and description.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UploadMaze : MonoBehaviour
{
    public Image baskMask;
    public InputField title;
    public InputField describe;
    public SelfBuiltLabyrinthPanel selfBuiltLabyrinthPanel;

    [NonSerialized]
    string length;
    [NonSerialized]
    string mapData;


    public void OpenPanel(string len, string mapDa)
    {
        baskMask.gameObject.SetActive(true);
        this.gameObject.SetActive(true);
        title.text = "";
        describe.text = "";
        length = len;
        mapData = mapDa;
    }

    public void ClosePanel()
    {
        baskMask.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }


    public void UploadMazeData()
    {
        UserData userData = GlobalManager.getUserData();
        // An empty title blocks the upload; the description may be empty.
        if (title.text!= "")
        {
            // The returned response is used directly. Success closes the panel and shows tip 504;
            // failure shows the response's ErrorMsg and keeps the panel open with the entered
            // text.
            Communication.ResponseBase responseBase = ApiManager.UploadMapData(userData.UserId,title.text,describe.text, length, mapData);
            if (responseBase.Result)
            {
                //上传成功
                ClosePanel();
                selfBuiltLabyrinthPanel.umc.DisplayTips(GameData.getText("504"), 0.0f);
                return;
            }
            else
            {
                //上传失败
                selfBuiltLabyrinthPanel.umc.DisplayTips(responseBase.ErrorMsg, 0.0f);
            }
        }
        else
        {
            //缺少迷宫标题
            selfBuiltLabyrinthPanel.umc.DisplayTips(GameData.getText("493"), 0.0f);
        }
    }
}
