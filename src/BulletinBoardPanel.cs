/*
 * Shows server notices one at a time and skips notices the user has already seen. DisplayPanel
 * walks nlrs.List starting at the shared GlobalManager.openCount position, and ClosePanel calls
 * DisplayPanel again, so closing one notice opens the next unseen one. nlrs must be set before
 * DisplayPanel runs.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BulletinBoardPanel : MonoBehaviour
{
    public Text nulletinName;
    public Text nulletinContent;
    [System.NonSerialized]
    public RangerCommonAPI.Communication.Response.NoticeListResponse nlrs;
    /// <summary>
    /// 显示界面
    /// </summary>
    public void DisplayPanel()
    {
        if (nlrs.List.Count > GlobalManager.openCount)
        {
            UserData  userData=GlobalManager .getUserData ();
            int notice = nlrs.List[GlobalManager.openCount].Id;
            // A notice is shown only when its Id is above the saved NoticeCount, and that Id is
            // saved immediately. For example, Id 5 after NoticeCount 3 is shown, and later notices
            // then need an Id above 5.
            if (userData.NoticeCount < notice)
            {
                userData.NoticeCount = notice;
                GlobalManager.saveUserData(userData);
                DisplayAnnouncement(GlobalManager.openCount);
                GlobalManager.openCount++;
                OpenPanel();
            }
            else
            {
                // A seen notice is skipped by advancing the index and recursing, until an unseen
                // notice turns up or the list ends.
                GlobalManager.openCount++;
                DisplayPanel();
            }
        }
    }
    /// <summary>
    /// 打开界面
    /// </summary>
    private void OpenPanel()
    {
        gameObject.SetActive(true);
        // Any exception from starting the tween is swallowed, so the panel stays visible without
        // the animation.
        try
        {
            transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0), 0.5f, 3,1).OnComplete(() =>
                {
                    transform.localScale =Vector3.one;
                });
        }catch(System.Exception)
        {

        }
    }
    /// <summary>
    /// 显示公告
    /// </summary>
    private void DisplayAnnouncement(int id)
    {
        nulletinName.text = nlrs.List[id].NoticeTitle;
        nulletinContent.text=nlrs.List[id].NoticeContent;
    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
        DisplayPanel ();
    }
}
