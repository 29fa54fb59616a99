/*
 * Runs a maze editor on a 33 by 33 grid of Floor tiles. Start builds an Element grid linked both
 * ways to cg.floors, gathers the turning points, places the saved stones and computes the route.
 * Pathfinding chains PathFinder.find through the turning points in order and fills floorRoutes
 * with the tiles walked, leaving it empty when any leg fails. The static groundCurrent holds the
 * tile being edited: selection, stone placement and stone removal all act on it and most of them
 * reset it to null. Saving writes the stone tile IDs and the route length into the labyrinth slot
 * being modified.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class EditingController : MonoBehaviour {

    public GameObject soundSprite;
    public GameObject musicSprite;
    public List<GameObject> stoneModels = new List<GameObject>();
    [System.NonSerialized] public List<GameObject> stoneAggregates = new List<GameObject>();
    [System.NonSerialized] public List<GameObject> groundSelections = new List<GameObject>();
    public CreateGrid cg;
    public GameObject gridSelection;
    public CameraMobility cm;
    public CanvasUI cui;

    /// <summary>
    /// Grid of path nodes; each node's id indexes cg.floors and its body is that Floor.
    /// </summary>
    [System.NonSerialized] public Element[,] elements;
    /// <summary>
    /// Eight slots, filled by turningPointID in CreatingDigitalTerrain; Pathfinding visits them in
    /// list order.
    /// </summary>
    [System.NonSerialized] public List<Element> turningPoints = new List<Element>();
    [System.NonSerialized] public List<Floor> floorRoutes = new List<Floor>();

    [System.NonSerialized] public static Floor groundCurrent;

    /// <summary>
    /// 地面にストーンを作成
    /// </summary>
    public void CreatingStones()
    {
        // The route is recomputed before placing: a stone is added only while the turning points
        // still connect, otherwise the tile returns to Nothing and text 56 is shown.
        Pathfinding();
        if (floorRoutes != null && floorRoutes.Count > 0)
        {
            if (groundCurrent != null && groundCurrent.elementCategory == Floor.FloorCategory.Body)
            {
                UserData userData = GlobalManager.getUserData();
                // ChooseStone is 1-based, so choice 1 picks stoneModels[0].
                GameObject stone = Instantiate(stoneModels[userData.ChooseStone - 1], groundCurrent.transform.position, Quaternion.identity);
                stoneAggregates.Add(stone);
                stone.transform.SetParent(groundCurrent.transform);
                groundCurrent.StateChange((int)Floor.FloorCategory.Stone);
                // gem keeps the stone so DeleteStones can find and destroy it from the tile.
                groundCurrent.gem = stone;
                DeleteGroundSelection();
                groundCurrent = null;
                cui.StoneNumberRefreshData();
                cui.MazeLengRefreshData();
            }
        }
        else
        {
            groundCurrent.StateChange((int)Floor.FloorCategory.Nothing);
            cui.DisplayTips(GameData.getText("56"));
            DeleteGroundSelection();
        }
    }

    /// <summary>
    /// ストーンを削除
    /// </summary>
    public void ClearStones()
    {
        foreach (GameObject i in stoneAggregates)
        {
            // Each stone is parented to its Floor, so the parent tells which tile goes back to
            // Nothing.
            i.transform.parent.GetComponent<Floor>().StateChange((int)Floor.FloorCategory.Nothing);
            Destroy(i.gameObject);
        }
        stoneAggregates.Clear();
    }

    /// <summary>
    /// 地面に選択フィールドを作成
    /// </summary>
    public void CreatingGroundSelection()
    {
        // Only one selection marker exists at a time; the previous one is removed first.
        DeleteGroundSelection();
        if (groundCurrent != null)
        {
            GameObject selelction = Instantiate(gridSelection, groundCurrent.transform.position, Quaternion.identity);
            groundSelections.Add(selelction);
            selelction.transform.SetParent(groundCurrent.transform);
            if (groundCurrent.elementCategory == Floor.FloorCategory.Nothing)
            {
                // An empty tile becomes Grape when selected; tiles in any other category keep
                // their state.
                groundCurrent.StateChange((int)Floor.FloorCategory.Grape);
            }
        }
    }

    /// <summary>
    /// 地面の選択フィールドを削除
    /// </summary>
    public void DeleteGroundSelection()
    {
        foreach (GameObject i in groundSelections)
        {
            Destroy(i.gameObject);
        }
        groundSelections.Clear();
    }

    /// <summary>
    /// ストーンを削除
    /// </summary>
    public void DeleteStones()
    {
        if (groundCurrent != null && groundCurrent.elementCategory == Floor.FloorCategory.Stone)
        {
            // Removing the stone from stoneAggregates before destroying it keeps ClearStones from
            // touching a destroyed object.
            stoneAggregates.Remove(groundCurrent.gem.gameObject);
            Destroy(groundCurrent.gem.gameObject);
            groundCurrent.gem = null;
            groundCurrent.StateChange((int)Floor.FloorCategory.Nothing);
            groundCurrent = null;
            DeleteGroundSelection();
            // The route is recomputed because the removed stone may change which paths exist.
            Pathfinding();
        }
    }

    /// <summary>
    /// 迷路を保存
    /// </summary>
    public void PreservationLabyrinth(string name)
    {
        // Refreshed first so the saved length matches the current stones; a disconnected maze
        // saves length 0.
        Pathfinding();
        UserData userData = GlobalManager.getUserData();
        List<int> mazeIDs = new List<int>();
        foreach (Floor i in cg.floors)
        {
            if (i.elementCategory == Floor.FloorCategory.Stone)
            {
                mazeIDs.Add(i.ID);
            }
        }
        // Overwrites the slot chosen by GlobalManager.modifLabyrinthID rather than adding a new
        // one.
        userData.LabyrinthDataS[GlobalManager.modifLabyrinthID].name = name;
        userData.LabyrinthDataS[GlobalManager.modifLabyrinthID].leng = floorRoutes.Count;
        userData.LabyrinthDataS[GlobalManager.modifLabyrinthID].mazeIDs = mazeIDs;
        GlobalManager.saveUserData(userData);
        cui.DisplayTips(GameData.getText("237"));
    }

    /// <summary>
    /// 入口ページに戻る
    /// </summary>
    public void ReturnHomePage()
    {
        GlobalManager.loadSceneLoading("BattleScene2");
    }

    /// <summary>
    /// 視野切替
    /// </summary>
    public void SwitchingPerspective()
    {
        // Cycles the view 0 → 1 → 2 → 0; any other cmID leaves the camera unchanged.
        switch (cm.cmID)
        {
            case 0:
                cm.CamSwitchingPerspective(1);
                cm.cmID = 1;
                break;

            case 1:
                cm.CamSwitchingPerspective(2);
                cm.cmID = 2;
                break;

            case 2:
                cm.CamSwitchingPerspective(0);
                cm.cmID = 0;
                break;
        }
    }

    /// <summary>
    /// 寻路
    /// </summary>
    public void Pathfinding()
    {
        floorRoutes.Clear();
        // pathNodes is the same list as turningPoints, not a copy.
        List<Element> pathNodes = turningPoints;
        if (pathNodes.Count > 0)
        {
            // Consecutive pairs form the legs, so eight turning points give seven searches, and
            // their results are appended in order.
            for (int k = 0; k < pathNodes.Count - 1; k++)
            {
                List<Element> findPath = PathFinder.find(pathNodes[k], pathNodes[k + 1], elements);
                if (findPath != null && findPath.Count > 0)
                {
                    findPath.ForEach(element =>
                    {
                        floorRoutes.Add(element.body);
                    });
                }
                else
                {
                    // One unreachable leg discards the partial route, so an empty floorRoutes
                    // means the maze is disconnected.
                    floorRoutes.Clear();
                    return;
                }
            }
        }
        
    }

    private void Start()
    {
        if (GameObject.FindGameObjectWithTag("Sound") == null)
        {
            Instantiate(soundSprite);
        }
        if (GameObject.FindGameObjectWithTag("Music") == null)
        {
            Instantiate(musicSprite);
        }
        // Order matters: the grid and turning points must exist before stones are placed, and
        // stones before the route is computed.
        CreatingDigitalTerrain();
        CreatingLabyrinth();
        cui.StoneNumberRefreshData();
        Pathfinding();
        cui.MazeLengRefreshData();
        cui.DisplayButton(1);
    }

    public void CreatingDigitalTerrain()
    {
        elements = Element.initElement2(33, 33, 10f, 10f, 0f, 0f);
        // Placeholders let the loop below assign by index; a turning point missing from the floors
        // stays as a blank Element.
        for (int i = 0; i < 8; i++)
        {
            turningPoints.Add(new Element());
        }
        for (int i = 0; i < 33; i++)
        {
            for (int k = 0; k < 33; k++)
            {
                elements[i, k].body = cg.floors[elements[i, k].id];
                elements[i, k].elementCategory = ElementCategory.Nothing;
                cg.floors[elements[i, k].id].elemt = elements[i, k];
                if (cg.floors[elements[i, k].id].elementCategory == Floor.FloorCategory.Turning)
                {
                    // turningPointID is 1-based, so ID 1 fills slot 0; IDs outside 1 to 8 would
                    // fall outside the list.
                    turningPoints[cg.floors[elements[i, k].id].turningPointID - 1] = elements[i, k];
                }
            }
        }
    }

    public void CreatingLabyrinth()
    {
        UserData userData = GlobalManager.getUserData();
        // The saved stone layout is the list of Floor IDs that held stones when
        // PreservationLabyrinth last ran.
        List<int> mazeIDs = userData.LabyrinthDataS[GlobalManager.modifLabyrinthID].mazeIDs;
        foreach (Floor i in cg.floors)
        {
            if (mazeIDs.Contains(i.ID))
            {
                GameObject stone = Instantiate(stoneModels[userData.ChooseStone - 1], i.transform.position, Quaternion.identity);
                stoneAggregates.Add(stone);
                stone.transform.SetParent(i.transform);
                i.StateChange((int)Floor.FloorCategory.Stone);
                i.gem = stone;
            }
        }
    }

    /// <summary>
    /// Replaces every selection marker with one marker on each tile of the current route, showing
    /// the computed path.
    /// </summary>
    public void DisplayGroundPath()
    {
        foreach (GameObject i in groundSelections)
        {
            Destroy(i.gameObject);
        }
        groundSelections.Clear();
        foreach (Floor i in floorRoutes)
        {
            GameObject selelction = Instantiate(gridSelection, i.transform.position, Quaternion.identity);
            groundSelections.Add(selelction);
            selelction.transform.SetParent(i.transform);
        }
    }

}
