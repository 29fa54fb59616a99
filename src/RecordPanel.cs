/*
 * Shows a leaderboard panel that switches between online boards fetched through ApiManager and the
 * player's top three local records, and keeps those local records sorted. A board request starts
 * in WaveNumberRank or LabyrinthStepRank and goes through RecprdGetDate to getRankList.
 * getRankList stores the requested board in currentRank and runs updateData on a background
 * thread. updateData keeps a matching reply in rlr and raises isDoneLoadData, and Update on the
 * main thread turns that reply into row prefabs under content. Rows are tracked in rpfs and
 * destroyed by DestructionPreset before a board is drawn. UpdateRecords and SortReccords keep the
 * saved record list ordered by wave.
 */
using WelleVik.Communication.Response;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using BelvoTix;

public class RecordPanel : MonoBehaviour
{
    /// <summary>
    /// 异步方法代理
    /// </summary>
    /// <param name="UserId"></param>
    /// <param name="GameId"></param>
    /// <param name="RankColumn"></param>
    /// <param name="RankCycle"></param>
    public delegate void AsyncEventHandler(int UserId, string GameId, string RankColumn, int RankCycle);
    //异步获取数据更新
    private static string HOST = "https://rank.example/commonapi/api/Rank/List?GameId=gemtowerdefense3d&RankColumn=RankMaze&RankSize=100";
    static string apiUrl = HOST + "api/";
    public Text messageHintText;
    public CreateNamePanel cnp;
    /// <summary>
    /// Row prefab cloned once per displayed entry; its textSeri, textName, textNumb, textTime and
    /// imageIdent are filled for each row.
    /// </summary>
    public RecordsPrfbae rpf;
    public GameObject content;
    public Text rankingName;
    public Text rankingNumber;
    /// <summary>
    /// gemShopA is the unselected button sprite and gemShopB the selected one, shared by both
    /// button groups.
    /// </summary>
    public Sprite gemShopA, gemShopB;
    public Image lodingImage;
    public Text rankingInformation;
    public Image RankingListBtns;
    /// <summary>
    /// rankingButtons and rankingButtonsText are read with the same ID in DisplaySelectionButton,
    /// so they need matching order and length.
    /// </summary>
    public List<Image> rankingButtons = new List<Image>();
    public List<Text> rankingButtonsText = new List<Text>();
    /// <summary>
    /// Indexes 0–2 are the wave-board buttons and 3–5 the maze-board buttons, in the order
    /// RecprdGetDate selects them; the text list is indexed the same way.
    /// </summary>
    public List<Image> rankingListBtnImages = new List<Image>();
    public List<Text> rankingListBtnText = new List<Text>();
    //实例化排行榜项列表
    private List<RecordsPrfbae> rpfs = new List<RecordsPrfbae>();
    //数据请求类
    private RankListResponse rlr;
    //加载数据更新进度条
    public bool isDoneLoadData = false;
    //当前请求的榜单（RankColumn + RankCycle），显示本地记录时为空
    private string currentRank;
    /// <summary>
    /// 打开排行榜
    /// </summary>
    public void OpenRecordPanel()
    {
        //播放音效
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
        // Without a player name the first board isn't loaded here; WaveNumberRankOne is handed to
        // cnp.OPenPanel instead of being called.
        if (string.IsNullOrEmpty(GlobalManager.getUserData().GemName))
        {
            cnp.OPenPanel(WaveNumberRankOne, "");
        }
        else
            WaveNumberRankOne();
        // The first top-level tab is highlighted on both paths.
        DisplaySelectionButton(0);    //按钮颜色切换
    }
    /// <summary>
    /// 加载第一个排行榜消息
    /// </summary>
    private void WaveNumberRankOne()
    {
        // Board 1 is the wave column with cycle 2 (see RecprdGetDate).
        WaveNumberRank(1);
    }
    /// <summary>
    /// 获取排行榜数据
    /// </summary>
    /// <param name="rankType"></param>
    public void RecprdGetDate(int rankType)
    {
        // Cleared first, so boards 3 and 6, which set no hint, show none.
        messageHintText.text = "";
        //排行榜UI显示
        RankingListBtns.gameObject.SetActive(true);
        UserData userData = GlobalManager.getUserData();
        lodingImage.gameObject.SetActive(true);
        // rlr is reset so a reply stored for an earlier board isn't drawn; the loading image stays
        // on until Update consumes the next reply.
        rlr = null;
        // rankType 1–3 request the wave column with cycles 2, 1, 0, and 4–6 the maze column with
        // the same cycles; the highlighted sub-button is rankType − 1. E.g. rankType 5 marks
        // button 4 and asks for RANK_MAZE cycle 1. Other values request nothing.
        switch (rankType)
        {
            case 1:
                RankingListBtnImagesDisplay(0);
                getRankList(userData.UserId, Consts.GAME_ID, Consts.RANK_WAVE, 2);
                messageHintText.text = GameData.getText("361");
                break;
            case 2:
                RankingListBtnImagesDisplay(1);
                getRankList(userData.UserId, Consts.GAME_ID, Consts.RANK_WAVE, 1);
                messageHintText.text = GameData.getText("362");
                break;
            case 3:
                RankingListBtnImagesDisplay(2);
                getRankList(userData.UserId, Consts.GAME_ID, Consts.RANK_WAVE, 0);
                break;
            case 4:
                RankingListBtnImagesDisplay(3);
                getRankList(userData.UserId, Consts.GAME_ID, Consts.RANK_MAZE, 2);
                messageHintText.text = GameData.getText("361");
                break;
            case 5:
                RankingListBtnImagesDisplay(4);
                getRankList(userData.UserId, Consts.GAME_ID, Consts.RANK_MAZE, 1);
                messageHintText.text = GameData.getText("362");
                break;
            case 6:
                RankingListBtnImagesDisplay(5);
                getRankList(userData.UserId, Consts.GAME_ID, Consts.RANK_MAZE, 0);
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="UserId"></param>
    /// <param name="GameId"></param>
    /// <param name="RankColumn"></param>
    /// <param name="RankCycle"></param>
    public void getRankList(int UserId, string GameId, string RankColumn, int RankCycle)
    {
        // updateData makes a direct ApiManager.List call that returns its reply, so it runs
        // through BeginInvoke on a thread-pool thread, with no completion callback or state, to
        // keep the UI responsive.
        AsyncEventHandler handler = updateData;
        // Set before the call starts, so updateData compares its reply against the newest board;
        // the key is the column name with the cycle number appended.
        currentRank = RankColumn + RankCycle;
        //进行异步调用
        handler.BeginInvoke(UserId, GameId, RankColumn, RankCycle, null, null);
    }
    /// <summary>
    /// 加载数据
    /// </summary>
    /// <param name="UserId"></param>
    /// <param name="GameId"></param>
    /// <param name="RankColumn"></param>
    /// <param name="RankCycle"></param>
    private void updateData(int UserId, string GameId, string RankColumn, int RankCycle)
    {
        // Runs off the main thread, so it only stores results in fields and leaves the Unity work
        // to Update. If the request throws, the exception is dropped and isDoneLoadData is not
        // raised, so Update draws nothing for it.
        try
        {
            // Asks for up to 100 entries of the board at version Consts.RANK_VERSION.
            RankListResponse response = ApiManager.List(UserId, GameId, RankColumn, RankCycle, Consts.RANK_VERSION, 100);
            // A reply for a board the player has left (another board or the local records) is dropped.
            if (currentRank != RankColumn + RankCycle) return;
            rlr = response;
            //获取数据
            isDoneLoadData = true;
        }
        catch (Exception)
        { }
    }
    /// <summary>
    /// 排行榜滚动条和数据显示
    /// </summary>
    void Update()
    {
        // Each reply is consumed once: the flag is cleared at the end whether or not the reply
        // held a list, and the loading image is hidden either way.
        if (isDoneLoadData)
        {
            if (rlr != null)
            {
                if (rlr.List != null)
                {
                    // Old rows are cleared here as well, so a second reply for the same board
                    // replaces the rows instead of adding to them.
                    DestructionPreset();
                    // Positions are 1-based in reply order, so the first entry shows 1.
                    int index = 0;
                    UserData userData = GlobalManager.getUserData();      //获取UserData数据
                    //遍历所有数据，生成ui
                    foreach (WelleVik.Communication.Response.RankListModel o in rlr.List)
                    {
                        //生成一个实例
                        var go = Instantiate(rpf);
                        //设置父节点
                        go.transform.SetParent(content.transform, false);

                        index++;
                        //将排位值赋值给实例
                        go.textSeri.text = index.ToString();
                        //将名字赋值给实例
                        go.textName.text = o.UserName;
                        //将波数赋值给实例
                        go.textNumb.text = o.RankValue.ToString();
                        go.imageIdent.gameObject.SetActive(false);
                        go.textTime.gameObject.SetActive(false);
                        go.textName.gameObject.SetActive(true);
                        //如果是你，颜色不一样
                        if (userData.GemName == o.UserName)
                        {
                            // The player's own row is found by a name match with GemName, and its
                            // serial, name and value texts get a separate color.
                            go.textSeri.color = new Color(1, 0.38431373f, 0.3137255f, 1);
                            go.textName.color = new Color(1, 0.38431373f, 0.3137255f, 1);
                            go.textNumb.color = new Color(1, 0.38431373f, 0.3137255f, 1);
                        }
                        //将实例加入集合
                        rpfs.Add(go);
                    }
                    //没有排名
                    if (rlr.CurrentRank == 0)
                    {
                        // A CurrentRank of 0 is treated as unranked, so the text takes only the
                        // name; otherwise it is filled with name, rank and RankRate.
                        rankingInformation.text = string.Format(GameData.getText("351"), userData.GemName);
                    }
                    else
                    {
                        rankingInformation.text = string.Format(GameData.getText("265"), userData.GemName, rlr.CurrentRank, rlr.RankRate);
                    }
                    rankingInformation.gameObject.SetActive(true);
                    // Each row takes 85 units plus 10 in total for padding, so 100 entries give a
                    // content height of 8510 and an empty list gives 10.
                    content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, rlr.List.Count * 85 + 10);
                }
            }
            lodingImage.gameObject.SetActive(false);
            isDoneLoadData = false;
        }
    }
    /// <summary>
    /// 排行榜选项图片紧事
    /// </summary>
    /// <param name="ID"></param>
    public void DisplaySelectionButton(int ID)
    {
        // Every tab is reset to the unselected sprite and text color, then only ID is highlighted;
        // ID must be a valid index in both lists.
        foreach (Image i in rankingButtons)
        {
            i.sprite = gemShopA;
        }
        foreach (Text i in rankingButtonsText)
        {
            i.color = new Color(0.77254903f, 0.7490196f, 0.67058825f);
        }
        rankingButtons[ID].sprite = gemShopB;
        rankingButtonsText[ID].color = new Color(1, 1, 1);
    }
    /// <summary>
    /// 切换排行榜模式按钮显示隐藏
    /// </summary>
    /// <param name="ID"></param>
    private void RankingListBtnImagesDisplay(int ID)
    {
        int index = 0;
        // IDs 0–2 show only the buttons at indexes 0–2 and hide the rest, and IDs 3 and above show
        // only indexes 3 onward. E.g. ID 4 shows buttons 3, 4 and 5 and marks 4 selected.
        foreach (Image i in rankingListBtnImages)
        {
            i.sprite = gemShopA;
            if (ID <= 2)
            {
                if (index <= 2)
                {
                    i.gameObject.SetActive(true);
                }
                else
                {
                    i.gameObject.SetActive(false);
                }
            }
            else
            {
                if(index > 2)
                {
                    i.gameObject.SetActive(true);
                }
                else
                {
                    i.gameObject.SetActive(false);
                }
            }
            index++;
        }
        foreach (Text i in rankingListBtnText)
        {
            i.color = new Color(0.77254903f, 0.7490196f, 0.67058825f);
        }
        // The chosen button gets the selected sprite after the loop has reset every sprite.
        rankingListBtnImages[ID].sprite = gemShopB;
        rankingListBtnText[ID].color = new Color(1, 1, 1);
    }
    /// <summary>
    /// 清除排行榜存储数据预制
    /// </summary>
    public void DestructionPreset()
    {
        //清除预制
        foreach (RecordsPrfbae rpfb in rpfs)
        {
            // Destroy removes each row at the end of the frame; rpfs is emptied at once, so only
            // rows added afterwards are destroyed by a later call.
            Destroy(rpfb.gameObject);
        }
        rpfs.Clear();
    }
    /// <summary>
    /// 查看波次排行榜
    /// </summary>
    public void WaveNumberRank(int waveType)
    {
        // Old rows go before the request, so only the loading image shows while it runs; both
        // board methods share RecprdGetDate and differ only in the header texts they set.
        DestructionPreset();     //清除预制
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        rankingName.text = GameData.getText("254");
        rankingNumber.text = GameData.getText("255");
        RecprdGetDate(waveType);
    }
    /// <summary>
    /// 查看步数排行榜
    /// </summary>
    public void LabyrinthStepRank(int mazeType)
    {
        DestructionPreset();     //清除预制
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        rankingName.text = GameData.getText("254");
        rankingNumber.text = GameData.getText("240");
        RecprdGetDate(mazeType);
    }
    /// <summary>
    /// 查看本地排行榜
    /// </summary>
    public void LocalWavenumberRanking()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        DestructionPreset();      //清除预制
        rankingName.text = GameData.getText("157");
        rankingNumber.text = GameData.getText("37");
        // The board sub-button strip is hidden for the local view.
        RankingListBtns.gameObject.SetActive(false);
        // An online reply still out, or not drawn yet, no longer replaces these rows.
        currentRank = null;
        isDoneLoadData = false;
        lodingImage.gameObject.SetActive(false);
        UserData userData = GlobalManager.getUserData();      //获取UserData数据
        messageHintText.text = "";
        // Always draws three rows: stored records fill them in order, and slots past RecordS.Count
        // get a placeholder date and a wave of 0. A null record leaves its row with the prefab's
        // defaults.
        for (int i = 0; i < 3; i++)
        {
            //生成一个实例
            var go = Instantiate(rpf);
            //设置父节点
            go.transform.SetParent(content.transform, false);
            //有数据
            if (userData.RecordS.Count > i)
            {
                RecordContent reccord = userData.RecordS[i];
                if (reccord != null)
                {
                    go.textSeri.text = "";
                    go.textTime.text = reccord.rexordTime;
                    go.textNumb.text = reccord.rexordWave.ToString();
                    go.imageIdent.gameObject.SetActive(false);
                    go.textName.gameObject.SetActive(false);
                    go.textTime.gameObject.SetActive(true);
                    if (i == 0)
                    {
                        // Only the first row, when it holds a record, shows imageIdent.
                        go.imageIdent.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                go.textSeri.text = "";
                go.textTime.text = "0000.00.00";
                go.textNumb.text = "0";
                go.imageIdent.gameObject.SetActive(false);
                go.textName.gameObject.SetActive(false);
                go.textTime.gameObject.SetActive(true);
            }
            rpfs.Add(go);
        }
        rankingInformation.gameObject.SetActive(false);
        // Fixed height for three rows: 3 × 85 + 10 = 265.
        content.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 265);
    }
    /// <summary>
    /// 关闭排行榜
    /// </summary>
    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 更新波数（排行榜）
    /// </summary>
    /// <param name="time"></param>
    /// <param name="wave"></param>
    public void UpdateRecords(string time, int wave)
    {
        //获取UserData
        UserData userData = GlobalManager.getUserData();
        List<RecordContent> records = new List<RecordContent>();
        RecordContent record = new RecordContent();
        //把原来的赋值给一个加进去的list
        records = userData.RecordS;
        record.rexordTime = time;
        record.rexordWave = wave;
        records.Add(record);
        //对欲排行榜进行排序
        userData.RecordS = SortReccords(records);
        //保存数据
        GlobalManager.saveUserData(userData);
    }
    /// <summary>
    /// 对排行榜记录进行排序
    /// </summary>
    /// <param name="records"></param>
    /// <returns></returns>
    public List<RecordContent> SortReccords(List<RecordContent> records)
    {
        // Selection sort by rexordWave, highest first: each pass finds the largest wave from i
        // onward, the first of equal waves because the test is strict, and swaps it into slot i.
        // The list is sorted in place and the same list is returned.
        int index = 0;
        RecordContent record = new RecordContent();
        //对欲排行榜进行排序
        for (int i = 0; i < records.Count; i++)
        {
            index = i;
            record = records[i];
            for (int j = i; j < records.Count; j++)
            {
                if (record.rexordWave < records[j].rexordWave)
                {
                    index = j;
                    record = records[j];
                }
            }
            record = records[index];
            records[index] = records[i];
            records[i] = record;
        }
        //吧多于的删除
        if (records.Count > 3)
        {
            // At most two of the lowest entries are removed, so a list of four or five ends at
            // three. E.g. waves 12, 9, 7 plus a new 10 sort to 12, 10, 9, 7, and the 7 is dropped.
            records.Remove(records[records.Count - 1]);
        }
        //吧多于的删除
        if (records.Count > 3)
        {
            records.Remove(records[records.Count - 1]);
        }
        return records;
    }
    /// <summary>
    /// 名誉排行
    /// </summary>
    public void HonorRanking()
    {
        // The confirm callback opens a fixed web page through Application.OpenURL; the cancel
        // callback does nothing.
        TipsUtils.ShowConifrmPanel(GameData.getText("372"), delegate ()
        {
            Application.OpenURL(string.Format(
               "https://www.taptap.com/topic/10331077"
               ));
        }, delegate ()
        {
        }, false, null);
    }
}
