/*
 * Shows four tabs of mazes: local maze entries kept in the user data, maps the user uploaded, maps
 * the user downloaded, and a searchable, paged list of network maps. The local tab is built at
 * once, while the three network lists are fetched by delegates started with BeginInvoke. Each
 * worker only stores its response in a field, and Update polls those fields every frame and builds
 * the item objects on the main thread. OpenInterface starts every tab switch and resets the items
 * and request flags. EndDrag and the isAddMaze flag let the network list grow page by page.
 */
using System.Collections.Generic;
using DG.Tweening;
using RangerCommonAPI.Communication.Response;
using RangerGame;
using UnityEngine;
using UnityEngine.UI;

public class SelfBuiltLabyrinthPanel : MonoBehaviour
{
    /// <summary>
    /// Tab button images indexed by the tab id that OpenInterface takes (0 to 3); the selected one
    /// gets choiceIcon and the rest get choiceNotIcon.
    /// </summary>
    public List<Image> btns = new List<Image>();

    /// <summary>
    /// Tab labels with the same indexing as btns; the selected one turns white and the others get
    /// the muted 197/191/171 colour.
    /// </summary>
    public List<Text> texs = new List<Text>();
    /// <summary>
    /// Local maze items made by CreatingLabyrinthPresupposition; DestroyingLabyrinthPresupposition
    /// destroys them and empties the list.
    /// </summary>
    private List<SelfBuiltMazeDataPreset> sbmdpS = new List<SelfBuiltMazeDataPreset>();
    /// <summary>
    /// Template copied once per local maze entry; wmp is the template for every network list item.
    /// </summary>
    public SelfBuiltMazeDataPreset sbmdp;
    public WebMapPreset wmp;
    /// <summary>
    /// Item parents: contentS holds local mazes, contentW the network list, and contentM both the
    /// uploaded and downloaded lists.
    /// </summary>
    public GameObject contentS;
    public GameObject contentW;
    public GameObject contentM;
    public GameObject lodingImage;
    public ShopPanel sp;
    public GameObject noRecord;
    public Image webMapCollection;
    public Image localMapCollection;
    public Image MyMapCollection;
    public InputField findContent;
    public UploadMaze localScene;
    public ModifyMaze networkScene;
    public Sprite choiceIcon;
    public Sprite choiceNotIcon;
    [System.NonSerialized] public SelfBuiltMazeDataPreset mazeData;

    /// <summary>
    /// Last network page asked for; set to 1 on tab 3 and on a search, raised by EndDrag and
    /// lowered again when that page fails.
    /// </summary>
    [System.NonSerialized] public int mapListPageNumber;
    [System.NonSerialized] public bool IsHaveNextPage;
    /// <summary>
    /// Items of whichever network tab is shown, sized from by every Update block that fills a list.
    /// </summary>
    [System.NonSerialized] public List<WebMapPreset> wmpS = new List<WebMapPreset>();

    /// <summary>
    /// True while a next-page request is pending; it makes Update append that reply rather than
    /// treat it as a fresh list.
    /// </summary>
    [System.NonSerialized] public bool isAddMaze;
    [System.NonSerialized] public bool isGetWebMap;
    /// <summary>
    /// Written by the worker thread: null means no reply yet, and non-null with a null List means
    /// the request failed.
    /// </summary>
    [System.NonSerialized] public GetNetworkMapData listGetWebMap;
    public CreateNamePanel cnp;
    public UIMainController umc;
    public Scrollbar bar;
    private bool isGetUploadedMap;
    private GetUploadMapData listGetUploadedMap;
    private bool isGetDownloadMap;
    private GetDownloadNetworkMapData listGetDownloadMap;

    /// <summary>
    /// When the user data has no GemName, OpenMaze and text 426 are passed to cnp.OPenPanel instead
    /// of opening the local tab directly.
    /// </summary>
    public void OpenPanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(true);
        if (string.IsNullOrEmpty(GlobalManager.getUserData().GemName))
            cnp.OPenPanel(OpenMaze, GameData.getText("426"));
        else
            OpenMaze();
    }

    private void OpenMaze()
    {
        OpenInterface(0);
    }

    /// <summary>
    /// Builds one item per non-null entry of user.LabyrinthDataS under contentS.
    /// </summary>
    private void CreatingLabyrinthPresupposition()
    {
        // i counts every slot, null ones included, so mazeld always equals the entry's index in
        // LabyrinthDataS.
        var i = 0;
        var user = GlobalManager.getUserData();
        foreach (var data in user.LabyrinthDataS)
        {
            if (data != null)
            {
                var s = Instantiate(sbmdp);
                s.transform.SetParent(contentS.transform, false);
                s.mazeName.text = data.name;
                s.mazeLeng.text = data.leng.ToString();
                s.mazeld = i;
                s.selfBuiltLabyrinthPanel = this;
                // Only the entry at index ChooseMazeBuild, and only while UseMazeCategory is 2,
                // gets type 2; every other entry gets type 1.
                if (i == user.ChooseMazeBuild && user.UseMazeCategory == 2)
                    s.LabyrinthType(2);
                else
                    s.LabyrinthType(1);
                sbmdpS.Add(s);
            }

            i++;
        }

        var rect = contentS.GetComponent<RectTransform>();
        // 110 units per entry less 5; with 3 entries the height is 3 * 110 - 5 = 325.
        rect.sizeDelta = new Vector2(0, i * 110 - 5);
        if (i == 0)
            noRecord.SetActive(true);
        else
            noRecord.SetActive(false);
    }

    /// <summary>
    /// id must be a valid index into btns and texs; an id outside 0 to 3 only restyles the tabs and
    /// leaves the loading image shown.
    /// </summary>
    public void OpenInterface(int id)
    {
        gameObject.SetActive(true);
        // Clears items from every tab first, since all tabs share sbmdpS and wmpS, and drops the
        // replies still pending for the tab it leaves.
        DestroyingLabyrinthPresupposition();
        isGetUploadedMap = isGetDownloadMap = isGetWebMap = isAddMaze = false;
        foreach (var a in btns) a.sprite = choiceNotIcon;
        foreach (var a in texs) a.color = new Color(197f / 255f, 191f / 255f, 171f / 255f);
        btns[id].sprite = choiceIcon;
        texs[id].color = new Color(1, 1, 1);
        var user = GlobalManager.getUserData();
        // Tab 0 fills itself at once and hides this again; tabs 1 to 3 leave it shown until Update
        // handles their reply.
        lodingImage.gameObject.SetActive(true);
        webMapCollection.gameObject.SetActive(false);
        localMapCollection.gameObject.SetActive(false);
        MyMapCollection.gameObject.SetActive(false);
        switch (id)
        {
            case 0:
                CreatingLabyrinthPresupposition();
                lodingImage.gameObject.SetActive(false);
                localMapCollection.gameObject.SetActive(true);
                break;
            case 1:
                GetUploadedMapList(user.UserId);
                noRecord.SetActive(false);
                MyMapCollection.gameObject.SetActive(true);
                break;
            case 2:
                GetDownloadMapList(user.UserId);
                noRecord.SetActive(false);
                MyMapCollection.gameObject.SetActive(true);
                break;
            case 3:
                mapListPageNumber = 1;
                GetWebMapList(Consts.GAME_ID, Consts.PAGE_SIZE, 1, findContent.text);
                noRecord.SetActive(false);
                webMapCollection.gameObject.SetActive(true);
                break;
        }
    }

    public void LocalMaze()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        OpenInterface(0);
    }

    public void UploadMaze()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        OpenInterface(1);
    }

    public void DownloadMaze()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        OpenInterface(2);
    }

    public void NetworkMaze()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        OpenInterface(3);
    }

    /// <summary>
    /// Unlike the tab loads, this search calls the API directly and waits for it. Tip 500 is shown
    /// on success, and tip 495 when the reply is null or its Result is false.
    /// </summary>
    public void FindMaze()
    {
        var content = findContent.text;
        var getNetworkMapData = ApiManager.GetNetworkMapData(Consts.GAME_ID, Consts.PAGE_SIZE, 1, content);
        if (getNetworkMapData != null && getNetworkMapData.Result)
        {
            RefreshNetworkMaze(getNetworkMapData);
            umc.DisplayTips(GameData.getText("500"));
        }
        else
        {
            umc.DisplayTips(GameData.getText("495"));
        }
    }

    /// <summary>
    /// Appends an entry named with text 339, length 0 and an empty maze id list. Its index is
    /// stored in GlobalManager.modifLabyrinthID before saving; with 2 entries already, that index
    /// is 2.
    /// </summary>
    private void AddMaze()
    {
        var user = GlobalManager.getUserData();
        List<int> mazeIDs = new List<int>();
        var data = new UserLabyrinthData();
        data.name = GameData.getText("339");
        data.leng = 0;
        data.mazeIDs = mazeIDs;
        user.LabyrinthDataS.Add(data);
        GlobalManager.modifLabyrinthID = user.LabyrinthDataS.Count - 1;
        GlobalManager.saveUserData(user);
    }

    /// <summary>
    /// Clears both the local and the network items, so it is safe to call from any tab.
    /// </summary>
    public void DestroyingLabyrinthPresupposition()
    {
        foreach (var panel in sbmdpS) Destroy(panel.gameObject);
        sbmdpS.Clear();
        foreach (var preset in wmpS) Destroy(preset.gameObject);
        wmpS.Clear();
    }

    /// <summary>
    /// Replaces whatever is shown with the search reply under contentW. A null reply or a null List
    /// still destroys the old items but leaves the loading image and flags as they were.
    /// </summary>
    public void RefreshNetworkMaze(GetNetworkMapData getNetworkMapData)
    {
        DestroyingLabyrinthPresupposition();
        if (getNetworkMapData != null && getNetworkMapData.List != null)
        {
            foreach (var data in getNetworkMapData.List)
                if (data != null)
                {
                    var a = Instantiate(wmp);
                    a.ID = data.Id;
                    a.Title = data.Title;
                    a.Description = data.Description;
                    a.Length = data.Length;
                    a.DownCount = data.DownCount;
                    a.Author = data.Author;
                    a.CreateTime = data.CreateTime;
                    a.transform.SetParent(contentW.transform, false);
                    a.selfBuiltLabyrinthPanel = this;
                    a.ShowMap(3);
                    wmpS.Add(a);
                }

            var rect = contentW.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(0, wmpS.Count * 180);
            lodingImage.gameObject.SetActive(false);
            isGetWebMap = false;
            // The search result is page 1: paging goes on from it, not from the list it replaces.
            isAddMaze = false;
            mapListPageNumber = 1;
            IsHaveNextPage = getNetworkMapData.IsHaveNextPage;
        }
    }

    /// <summary>
    /// The first maze is free. Each further maze asks for confirmation with text 263 and costs 50
    /// diamonds.
    /// </summary>
    public void NewlyAdded()
    {
        var user = GlobalManager.getUserData();
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        if (user.LabyrinthDataS.Count > 0)
        {
            void onConfirm()
            {
                // The diamonds are taken before the maze is added and saved; with fewer than 50,
                // only tip 65 is shown and nothing changes.
                if (sp.gc.diamondsCoin >= 50)
                {
                    GemDataUser.gemDataUser.DiamondsCoinDisPlay(-50);
                    AddMaze();
                    JumpCreateInterface();
                }
                else
                {
                    sp.umc.DisplayTips(GameData.getText("65"));
                }
            }

            void onCancel()
            {
            }

            TipsUtils.ShowConifrmPanel(GameData.getText("263"), onConfirm, onCancel);
        }
        else
        {
            AddMaze();
            JumpCreateInterface();
        }
    }

    /// <summary>
    /// Sets Purchaser.m_StoreController to null before loading "EditingScenes".
    /// </summary>
    public void JumpCreateInterface()
    {
        Purchaser.m_StoreController = null;
        GlobalManager.loadSceneLoading("EditingScenes");
    }

    public void ClosePanel()
    {
        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The old reply is cleared before the flag is raised, so Update waits for this request's
    /// reply.
    /// </summary>
    public void GetUploadedMapList(int UserId)
    {
        listGetUploadedMap = null;
        isGetUploadedMap = true;
        // No callback or state is passed and EndInvoke is never called; the result reaches Update
        // only through listGetUploadedMap.
        new GetUploadedMap(GetUploadedMapData).BeginInvoke(UserId, null, null);
    }

    /// <summary>
    /// Runs off the main thread. A failed request (null or thrown) stores a result without a List,
    /// which Update shows as failed.
    /// </summary>
    private void GetUploadedMapData(int UserId)
    {
        try
        {
            listGetUploadedMap = ApiManager.GetUploadMapData(UserId) ?? new GetUploadMapData();
        }
        catch
        {
            listGetUploadedMap = new GetUploadMapData();
        }
    }

    /// <summary>
    /// Same pattern as GetUploadedMapList, feeding listGetDownloadMap.
    /// </summary>
    public void GetDownloadMapList(int UserId)
    {
        listGetDownloadMap = null;
        isGetDownloadMap = true;
        new GetDownloadMap(GetDownloadMapData).BeginInvoke(UserId, null, null);
    }

    /// <summary>
    /// Same as GetUploadedMapData: a null reply or an exception is stored as an empty response,
    /// which Update reports as failed.
    /// </summary>
    private void GetDownloadMapData(int UserId)
    {
        try
        {
            listGetDownloadMap = ApiManager.GetDownloadNetworkMapData(UserId) ?? new GetDownloadNetworkMapData();
        }
        catch
        {
            listGetDownloadMap = new GetDownloadNetworkMapData();
        }
    }


    /// <summary>
    /// Serves the first page from OpenInterface (PageNumber 1) and each next page from EndDrag
    /// (mapListPageNumber).
    /// </summary>
    public void GetWebMapList(string GameId, int PageSize, int PageNumber, string Title)
    {
        listGetWebMap = null;
        isGetWebMap = true;
        new GetWebMapD(GetWebMapData).BeginInvoke(GameId, PageSize, PageNumber, Title, null, null);
    }

    /// <summary>
    /// Same pattern as the other workers: a null reply or an exception becomes an empty
    /// GetNetworkMapData.
    /// </summary>
    private void GetWebMapData(string GameId, int PageSize, int PageNumber, string Title)
    {
        try
        {
            listGetWebMap = ApiManager.GetNetworkMapData(GameId, PageSize, PageNumber, Title) ?? new GetNetworkMapData();
        }
        catch
        {
            listGetWebMap = new GetNetworkMapData();
        }
    }

    /// <summary>
    /// Each block fires only once per request, since it clears its own flag after building the
    /// items from the reply.
    /// </summary>
    private void Update()
    {
        if (isGetUploadedMap && listGetUploadedMap != null && listGetUploadedMap.List != null)
        {
            foreach (var data in listGetUploadedMap.List)
                if (data != null)
                {
                    var a = Instantiate(wmp);
                    a.ID = data.Id;
                    a.Title = data.Title;
                    a.Description = data.Description;
                    a.Length = data.Length;
                    // Uploaded items carry Status but no Author and are shown with ShowMap(1).
                    a.Status = data.Status;
                    a.DownCount = data.DownCount;
                    a.CreateTime = data.CreateTime;
                    a.transform.SetParent(contentM.transform, false);
                    a.selfBuiltLabyrinthPanel = this;
                    a.ShowMap(1);
                    wmpS.Add(a);
                }

            var rect = contentM.GetComponent<RectTransform>();
            // 180 units per item; 7 items give a height of 1260.
            rect.sizeDelta = new Vector2(0, wmpS.Count * 180);
            lodingImage.gameObject.SetActive(false);
            isGetUploadedMap = false;
        }

        if (isGetDownloadMap && listGetDownloadMap != null && listGetDownloadMap.List != null)
        {
            foreach (var data in listGetDownloadMap.List)
                if (data != null)
                {
                    var a = Instantiate(wmp);
                    a.ID = data.Id;
                    // Downloaded items also carry MapId and Author and are shown with ShowMap(2).
                    a.MapId = data.MapId;
                    a.Title = data.Title;
                    a.Description = data.Description;
                    a.Length = data.Length;
                    a.Status = data.Status;
                    a.DownCount = data.DownCount;
                    a.Author = data.Author;
                    a.CreateTime = data.CreateTime;
                    a.transform.SetParent(contentM.transform, false);
                    a.selfBuiltLabyrinthPanel = this;
                    a.ShowMap(2);
                    wmpS.Add(a);
                }

            var rect = contentM.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(0, wmpS.Count * 180);
            lodingImage.gameObject.SetActive(false);
            isGetDownloadMap = false;
        }

        // Runs only while no next-page request is pending; a next-page result is appended by the
        // block below instead.
        if (isGetWebMap && !isAddMaze && listGetWebMap != null && listGetWebMap.List != null)
        {
            foreach (var data in listGetWebMap.List)
                if (data != null)
                {
                    var a = Instantiate(wmp);
                    a.ID = data.Id;
                    a.Title = data.Title;
                    a.Description = data.Description;
                    a.Length = data.Length;
                    a.DownCount = data.DownCount;
                    a.Author = data.Author;
                    a.CreateTime = data.CreateTime;
                    a.transform.SetParent(contentW.transform, false);
                    a.selfBuiltLabyrinthPanel = this;
                    a.ShowMap(3);
                    wmpS.Add(a);
                }

            IsHaveNextPage = listGetWebMap.IsHaveNextPage;
            // Sets the scrollbar to 1 so a fresh list starts at the top.
            bar.value = 1;
            var rect = contentW.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(0, wmpS.Count * 180);
            lodingImage.gameObject.SetActive(false);
            isGetWebMap = false;
        }

        // Appends the next page under the items already shown and keeps the scroll position. With
        // 10 items shown and a page of 10 more, the height becomes 20 * 180 = 3600.
        if (isAddMaze && listGetWebMap != null && listGetWebMap.List != null)
        {
            foreach (var data in listGetWebMap.List)
                if (data != null)
                {
                    var a = Instantiate(wmp);
                    a.ID = data.Id;
                    a.Title = data.Title;
                    a.Description = data.Description;
                    a.Length = data.Length;
                    a.DownCount = data.DownCount;
                    a.Author = data.Author;
                    a.CreateTime = data.CreateTime;
                    a.transform.SetParent(contentW.transform, false);
                    a.selfBuiltLabyrinthPanel = this;
                    a.ShowMap(3);
                    wmpS.Add(a);
                }

            IsHaveNextPage = listGetWebMap.IsHaveNextPage;
            var rect = contentW.GetComponent<RectTransform>();
            rect.sizeDelta = new Vector2(0, wmpS.Count * 180);
            isGetWebMap = false;
            isAddMaze = false;
        }

        // A failed request ends the loading with the tip FindMaze shows for a failed search; a
        // failed next page is asked for again by the next drag.
        if ((isGetUploadedMap && listGetUploadedMap != null && listGetUploadedMap.List == null)
            || (isGetDownloadMap && listGetDownloadMap != null && listGetDownloadMap.List == null)
            || (isGetWebMap && listGetWebMap != null && listGetWebMap.List == null))
        {
            // Takes back EndDrag's increment, so the next drag asks for the same page again.
            if (isAddMaze) mapListPageNumber--;
            lodingImage.gameObject.SetActive(false);
            // All flags are cleared together, so a reply still pending for another list is ignored
            // afterwards.
            isGetUploadedMap = isGetDownloadMap = isGetWebMap = isAddMaze = false;
            umc.DisplayTips(GameData.getText("495"));
        }
    }

    /// <summary>
    /// Requests the next page only when the list has been dragged to the bottom (scrollbar value 0),
    /// the last response reported another page and no page of the list is still on its way.
    /// </summary>
    public void EndDrag()
    {
        // With page 1 loaded and the list dragged to the bottom, page 2 is requested using the
        // current search text.
        if (bar.value == 0 && IsHaveNextPage && !isGetWebMap)
        {
            mapListPageNumber++;
            isAddMaze = true;
            GetWebMapList(Consts.GAME_ID, Consts.PAGE_SIZE, mapListPageNumber, findContent.text);
        }
    }

    /// <summary>
    /// These signatures match the worker methods, so BeginInvoke can run them off the main thread
    /// with the same arguments.
    /// </summary>
    public delegate void GetUploadedMap(int UserId);

    public delegate void GetDownloadMap(int UserId);

    public delegate void GetWebMapD(string GameId, int PageSize, int PageNumber, string Title);
}
