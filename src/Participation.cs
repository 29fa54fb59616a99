/*
 * Browses open challenges page by page, optionally filtered by a challenge number typed into text.
 * getRankList shows the loading indicator and runs updateData on a thread-pool thread via
 * BeginInvoke; the worker stores clr and raises isDoneLoadData. Update consumes the flag on the
 * main thread, shows empty or error notices, adds rows and moves PageNumber on. CliskPanel
 * restarts from page 1, while OpenPanel and AddClickPanel request whatever page PageNumber holds.
 */
using Communication;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Participation : MonoBehaviour
{
    public InputField text;
    public ChallengePreset challengePreset;
    public Transform content;
    public ChallengePanel challengePanel;
    public Scrollbar scrollbar;
    public Text tipsText;

    List<ChallengePreset> cps = new List<ChallengePreset>();

    ChallengeListResponse clr;
    // 页码
    private int PageNumber = 1;

    public void OpenPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
        text.text = "";
        ClearData();
        getRankList();
    }

    public void CliskPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        ClearData();
        // A search always starts from the first page.
        PageNumber = 1;
        getRankList();
    }

    public void AddClickPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        // PageNumber was already moved on by Update, so this shows the next page in place of the
        // current one.
        ClearData();
        getRankList();
    }

    private void getRankList()
    {
        tipsText.gameObject.SetActive(false);
        challengePanel.loding.SetActive(true);
        AsyncEventHandler handler = new AsyncEventHandler(updateData);
        handler.BeginInvoke(null, null);
    }

    private delegate void AsyncEventHandler();
    private void updateData()
    {
        UserData userData = GlobalManager.getUserData();
        int? ChallengeID = null;
        int id;
        // Text that isn't a whole number, including empty text, leaves ChallengeID null and
        // applies no filter.
        if (int.TryParse(text.text, out id))
        {
            ChallengeID = id;
        }
        if (userData == null)
        {
            return;
        }
        try
        {
            // Sends the user id, WaveMax, the optional filter, Consts.PAGE_SIZE and the page
            // number.
            clr = ApiManager.ChallengeList(userData.UserId, userData.WaveMax, ChallengeID, Consts.PAGE_SIZE, PageNumber);
            print(clr != null && clr.Result);
            isDoneLoadData = true;
        }
        catch (Exception e)
        {

        }
    }

    private bool isDoneLoadData;
    void Update()
    {
        if (isDoneLoadData)
        {
            if (clr != null && clr.Result && (clr.List == null || clr.List.Count == 0))
            {
                tipsText.gameObject.SetActive(true);
            }
            if (clr == null || !clr.Result)
            {
                challengePanel.umc.DisplayTips(clr == null ? GameData.getText("386") : clr.ErrorMsg, 0);
            }
            if (clr != null && clr.List != null)
            {
                // 是否有下一页
                if (clr.IsHaveNextPage)
                {
                    PageNumber += 1;
                }
                else
                {
                    PageNumber = 1;
                }
                // Rows are appended to cps, which is emptied only by ClearData before a request.
                foreach (var item in clr.List)
                {
                    ChallengePreset preset = Instantiate(challengePreset);
                    preset.transform.SetParent(content.transform, false);
                    preset.clm = item;
                    preset.challengePanel = challengePanel;
                    preset.OpenPanel();
                    cps.Add(preset);
                }

                // Each row takes 310 units of height.
                content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, cps.Count * 310);
            }
            challengePanel.loding.SetActive(false);
            isDoneLoadData = false;
        }
    }

    void ClearData()
    {
        foreach (ChallengePreset challengePreset in cps)
        {
            Destroy(challengePreset.gameObject);
        }
        cps.Clear();
        // The scrollbar is reset to value 1 whenever rows are cleared.
        scrollbar.value = 1;
    }

}
