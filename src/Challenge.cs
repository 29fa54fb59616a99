/*
 * Lists the player's joined challenges (tab 0) or created challenges (tab 1) as a scrollable
 * column of row prefabs, with a total-count text and a win-rate text. SwichList clears the old
 * rows, highlights the chosen tab, shows the shared loading indicator and starts a background
 * fetch through a delegate's BeginInvoke. The worker stores the response in mjlr or mclrl and
 * raises isDoneLoadDataA or isDoneLoadDataB. Update, on the main thread, polls those flags, builds
 * the rows and sets the summary texts, then hides the loading indicator and lowers the flag.
 * listId decides which flag may be consumed, so a response for a tab the user has left is dropped.
 */
using Communication;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class Challenge : MonoBehaviour
{
    // 选择榜单
    public Image[] images;
    public Sprite[] sprites;
    public Text[] texts;
    public Text textA;
    public Text textB;
    public Text textC;
    public ChallengePanel challengePanel;
    public CreatePreset createPreset;
    public ParticipatePreset participatePreset;
    public Transform content;
    /// <summary>
    /// Rows for created challenges (cps) and joined challenges (pps); ClearData destroys both lists
    /// before each rebuild, whichever tab is showing.
    /// </summary>
    List<CreatePreset> cps = new List<CreatePreset>();
    List<ParticipatePreset> pps = new List<ParticipatePreset>();
    // 页码
    private int PageNumberA = 1;
    private int PageNumberB = 1;
    // 当前显示的页（0 参与的，1 创建的）
    private int listId;

    /// <summary>
    /// Destroys any rows left from the last visit, then always opens on the joined tab.
    /// </summary>
    public void OpenPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
        if ((cps != null) && (cps.Count > 0))
        {
            foreach (CreatePreset createPreset in cps)
            {
                Destroy(createPreset.gameObject);
            }
        }
        cps.Clear();
        // 参与的挑战
        if ((pps != null) && (pps.Count > 0))
        {
            foreach (ParticipatePreset participatePreset in pps)
            {
                Destroy(participatePreset.gameObject);
            }
        }
        pps.Clear();
        SwichList(0);
    }

    // 选择内容
    public void SwichDisplay(int id)
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        SwichList(id);
    }

    /// <summary>
    /// id must be a valid index into images; sprites[0] is the unselected look and sprites[1] the
    /// selected one. Rows are cleared first, so old rows never show while the new request is
    /// loading.
    /// </summary>
    public void SwichList(int id)
    {
        ClearData();
        listId = id;
        foreach (var item in images)
        {
            item.sprite = sprites[0];
        }
        images[id].sprite = sprites[1];

        // The loading indicator is hidden only by Update, after a worker has raised its done flag.
        challengePanel.loding.SetActive(true);
        textC.gameObject.SetActive(false);
        if (id == 0)
        {
            // 我参与的挑战
            getRankListA();
        }
        else
        {
            // 我创建的挑战
            getRankListB();
        }
    }

    public void getRankListA()
    {
        // BeginInvoke runs updateDataA on a thread-pool thread, so no Unity object is touched
        // there; the result reaches the main thread through mjlr and isDoneLoadDataA.
        AsyncEventHandlerA updateData = new AsyncEventHandlerA(updateDataA);
        updateData.BeginInvoke(null, null);
    }
    public void getRankListB()
    {
        AsyncEventHandlerB updateData = new AsyncEventHandlerB(updateDataB);
        updateData.BeginInvoke(null, null);
    }

    public delegate void AsyncEventHandlerA();
    // 我参与的挑战
    MyJoinListResponse mjlr;
    private void updateDataA()
    {
        UserData userData = GlobalManager.getUserData();
        if (userData == null)
        {
            return;
        }
        try
        {
            // Fetches page PageNumberA with a page size of 100. The flag is raised only after the
            // call returns, including when it returns null, so Update can show the error tip for a
            // null response.
            mjlr = ApiManager.MyJoinList(userData.UserId, 100, PageNumberA);
            isDoneLoadDataA = true;
        }
        catch (Exception e)
        {

        }
    }
    public delegate void AsyncEventHandlerB();
    // 我创建的挑战
    MyCreateListResponse mclrl;
    private void updateDataB()
    {
        UserData userData = GlobalManager.getUserData();
        if (userData == null)
        {
            return;
        }
        try
        {
            mclrl = ApiManager.MyCreateList(userData.UserId, 100, PageNumberB);
            isDoneLoadDataB = true;
        }
        catch (Exception e)
        {
            print(e);
        }
    }
    public bool isDoneLoadDataA;
    public bool isDoneLoadDataB;

    void Update()
    {
        // 切换页之前发出的请求，其结果不显示在新页
        if (listId != 0) isDoneLoadDataA = false;
        if (listId != 1) isDoneLoadDataB = false;
        if (isDoneLoadDataA)
        {
            // A successful but empty list shows the empty notice textC; a null reply shows the
            // text under key 386, a failed one its ErrorMsg.
            if (mjlr != null && mjlr.Result && (mjlr.List == null || mjlr.List.Count == 0))
            {
                textC.gameObject.SetActive(true);
            }
            if (mjlr == null || !mjlr.Result)
            {
                challengePanel.umc.DisplayTips(mjlr == null ? GameData.getText("386") : mjlr.ErrorMsg, 0);
            }
            if (mjlr != null && mjlr.List != null)
            {
                ClearData();
                foreach (var item in mjlr.List)
                {
                    ParticipatePreset participatePreset = Instantiate(this.participatePreset);
                    participatePreset.transform.SetParent(content.transform, false);
                    participatePreset.mjm = item;
                    // mjm must be set before OpenPanel, which reads it to fill the row's texts.
                    participatePreset.OpenPanel();
                    participatePreset.challengePanel = challengePanel;
                    pps.Add(participatePreset);
                }

                // Each row takes 310 units of height, e.g. 4 rows give a content height of 1240.
                content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, pps.Count * 310);
                textA.text = "总场次：" + mjlr.TotalJoinCount;
                textB.text = "胜率：" + mjlr.VictoryRate;
            }
            challengePanel.loding.SetActive(false);
            isDoneLoadDataA = false;
        }

        if (isDoneLoadDataB)
        {
            if (mclrl != null && mclrl.Result && (mclrl.List == null || mclrl.List.Count == 0))
            {
                textC.gameObject.SetActive(true);
            }
            if (mclrl == null || !mclrl.Result)
            {
                challengePanel.umc.DisplayTips(mclrl == null ? GameData.getText("386") : mclrl.ErrorMsg, 0);
            }
            if (mclrl != null && mclrl.List != null)
            {
                ClearData();
                foreach (var item in mclrl.List)
                {
                    CreatePreset createPreset = Instantiate(this.createPreset);
                    createPreset.transform.SetParent(content.transform, false);
                    createPreset.mclm = item;
                    createPreset.OpenPanel();
                    createPreset.challengePanel = challengePanel;
                    cps.Add(createPreset);
                }
                content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, cps.Count * 310);
                // The created tab reuses textA and textB with a different label for the total.
                textA.text = "挑战总人数：" + mclrl.TotalJoinCount;
                textB.text = "胜率：" + mclrl.VictoryRate;
            }
            challengePanel.loding.SetActive(false);
            isDoneLoadDataB = false;
        }
    }

    void ClearData()
    {
        foreach (CreatePreset createPreset in cps)
        {
            Destroy(createPreset.gameObject);
        }
        cps.Clear();
        // 参与的挑战
        foreach (ParticipatePreset participatePreset in pps)
        {
            Destroy(participatePreset.gameObject);
        }
        pps.Clear();
    }
}
