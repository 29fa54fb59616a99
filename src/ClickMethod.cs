/*
 * Turns each frame's mouse or touch input into camera panning and zooming, gem and stone
 * selection, enemy targeting and gem swapping on the board. Update picks the desktop or the touch
 * path by platform. Each path clears the old selection on press, pans, zooms unless blocked, then
 * either resolves a pending position swap or handles enemy and ground clicks, and finally resets
 * the drag flag. Selection builds a list of button ids for the UI controller, shows attack ranges
 * and selection markers, and starts a blink that FixedUpdate advances. The shared flags
 * isMoveLens, isClickBUtton and gc.placeGround keep a drag, or a touch that began on UI, from also
 * counting as a click.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Must sit on the GameObject that carries the Camera whose field of view it drives, because Start
/// reads that Camera and Update writes its fieldOfView.
/// </summary>
public class ClickMethod : MonoBehaviour
{

    /// <summary>
    /// Click sound clips. Every selection path plays index 5 through the static onlyClickMethod, so
    /// the list needs at least six entries.
    /// </summary>
    public List<AudioClip> cuttingAudios;

    public GemstoneController gc;
    public UIController uc;
    public UIMainController umc;

    /// <summary>
    /// Set in Awake to the latest instance; the code here reaches cuttingAudios through it rather
    /// than through this.
    /// </summary>
    public static ClickMethod onlyClickMethod;

    /// <summary>
    /// True from a press until a pan or rotation drag sets it false. Ground clicks are handled only
    /// while it stays true, so releasing after a pan does not select a tile.
    /// </summary>
    bool isClickBUtton = true;
    Camera clickCamera;
    
    /// <summary>
    /// Camera field of view in degrees, changed by zooming and copied to the camera in Update while
    /// it lies between minSize and maxSize. It also scales the pan speed. It is not serialized, so
    /// it always starts at 54.
    /// </summary>
    [System.NonSerialized]
    public float size = 54;

    //锚点
    public GameObject datumPoint;
    [System.NonSerialized]
    public Vector3 datumPointLast;

    [System.NonSerialized]
    public bool isRotatingLens = false;
    
    //移动
    [System.NonSerialized]
    public bool isMoveLens = false;

    /// <summary>
    /// Set while two or more touches pinch. Panning is skipped meanwhile, and the flag clears once
    /// no touches remain.
    /// </summary>
    [System.NonSerialized]
    public bool isZoomLens = false;

    /// <summary>
    /// When other code sets this, both zoom paths are skipped.
    /// </summary>
    [System.NonSerialized]
    public bool prohibitZoomLens = false;

    /// <summary>
    /// While true, a click is read as the target of a gem swap instead of a normal selection.
    /// ChangePosition clears it after a paid swap.
    /// </summary>
    [System.NonSerialized]
    public bool changePositionStat = false;

    public AudioSource dieSource;
    
    

    /// <summary>
    /// Pan limits on the ground plane, with x in .x and z in .y. MaximumRangeMotionLens offsets
    /// each limit by uc.perspective.
    /// </summary>
    public Vector2 maxPoint;
    public Vector2 minPoint;

    //拉伸最大范围
    public float maxSize;
    /// <summary>
    /// Together with maxSize, bounds size and so the field of view reached by zooming.
    /// </summary>
    public float minSize;
    private Vector2 oldPosition1;
    private Vector2 oldPosition2;

    [System.NonSerialized]
    public bool isStartUI = true;
    /// <summary>
    /// Text that the touch pan writes a fixed label into each time it moves the camera.
    /// </summary>
    public Text t;

    [System.NonSerialized]
    public float lastTimeNumberT = 0f;

    /// <summary>
    /// Button ids for the selection button group, rebuilt on each selection and passed to
    /// uc.OpenButtonGroup.
    /// </summary>
    List<int> displayArraya = new List<int>();

    [System.NonSerialized]
    public float lastTimeNumberP = 0.3f;

    /// <summary>
    /// Loads user data, publishes the static instance and starts the BuglyAgent exception handler
    /// before any Start or Update runs, then sends one exception report.
    /// </summary>
    void Awake() {
        GameData.initUserData();
        onlyClickMethod = this;
        BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
        BuglyAgent.EnableExceptionHandler();
        BuglyAgent.ReportException("计算登录", "账户" , "string");

    }

    void Start()
    {
        // Requires a Camera on this GameObject, because Update dereferences clickCamera every
        // frame.
        clickCamera = gameObject.GetComponent<Camera>();

        
    }
    //盘门管移除塔信息显示
    private void RemoveMonsterInformation() {
        // Casts only against layer 9, up to 100 units. A hit on a Grid tile while the camera is
        // not panning hides the info panel on uc.mif, so clicking the board dismisses it.
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f, 1 << 9))
        {
            if (hit.collider.gameObject.tag == "Grid" && !isMoveLens)
            {
                uc.mif.gameObject.SetActive(false);
            }
        }

    }
    /// <summary>
    /// Runs last in ComputerTerminal, so the release frame's ground and swap checks still see
    /// isMoveLens from a drag before it is cleared here.
    /// </summary>
    private void FinalJudgementPC() {
        if (Input.GetMouseButtonUp(0))
        {
            isMoveLens = false;
        }


    }
    /// <summary>
    /// Single-touch counterpart of FinalJudgementPC. On touch end, isMoveLens clears only when the
    /// touch did not begin over UI.
    /// </summary>
    private void FinalJudgementMV() {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if(!gc.placeGround)
                isMoveLens = false;
            }

        }

    }

    /// <summary>
    /// Desktop path, called from Update. The order matters: selection is cleared on press before
    /// the pan can set isClickBUtton false, and FinalJudgementPC runs after the click handlers so
    /// they can still tell a drag from a click.
    /// </summary>
    public void ComputerTerminal() {
        // A press off UI hides the button group, the ground markers and all attack ranges, and
        // re-arms isClickBUtton for the coming release.
        if (Input.GetMouseButtonDown(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            displayArraya.Clear();
            uc.CloseButtonGroup();
            gc.CloseGroundDisplay(false);

            GemAttackRangeDisplay(gc.gemstone, null);
            GemAttackRangeDisplay(gc.totalSumgemstone, null);

            isClickBUtton = true;
            // A tile left in Body state by the previous selection goes back to Vacant when the
            // player presses elsewhere.
            if (GemstoneController.groundCurrent != null)
            {
                if (GemstoneController.groundCurrent.elementCategory == Floor.FloorCategory.Body)
                {
                    GemstoneController.groundCurrent.StateChange(Floor.FloorState.Vacant);
                }
            }
        }


        CameraMobilityPC();

        // Zoom is also blocked while umc's GameObject is active in the hierarchy.
        if (!prohibitZoomLens && !umc.gameObject.activeInHierarchy)
        {
            CameraZoomingPC();
        }
        // A pending swap takes over the release: enemy and ground selection are skipped until the
        // swap completes or is cancelled.
        if (changePositionStat)
        {
            JudgingExchangeLocationPC();
        }
        else
        {
            ClickingEnemyPC();
            if (isClickBUtton)
            {
                ClickingGroundPC();
            }
        }
        FinalJudgementPC();
    }
    /// <summary>
    /// Single-touch counterpart of ComputerTerminal, with the same order of steps. gc.placeGround
    /// records whether the current touch began over UI, so the click handlers ignore its release.
    /// </summary>
    public void MobileTerminal() {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // A touch that begins over UI sets placeGround, so the ground, enemy and swap
                // handlers skip its Ended phase.
                if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                    gc.placeGround = true;
                else
                {
                    displayArraya.Clear();
                    uc.CloseButtonGroup();
                    gc.CloseGroundDisplay(false);

                    GemAttackRangeDisplay(gc.gemstone, null);
                    GemAttackRangeDisplay(gc.totalSumgemstone, null);
                    gc.placeGround = false;
                    isClickBUtton = true;
                    if (GemstoneController.groundCurrent != null)
                    {
                        if (GemstoneController.groundCurrent.elementCategory == Floor.FloorCategory.Body)
                        {
                            GemstoneController.groundCurrent.StateChange(Floor.FloorState.Vacant);
                            displayArraya.Clear();
                            gc.CloseGroundDisplay(false);
                        }
                    }
                }
                
            }
        }


        CameraMobilityMV();

        if (!prohibitZoomLens && !umc.gameObject.activeInHierarchy)
        {
            CameraZoomingMV();
        }

        if (changePositionStat)
        {
            JudgingExchangeLocationMV();
        }
        else
        {
            ClickingEnemyMV();
            if (isClickBUtton)
            {
                ClickingGroundMV();
            }
        }
        FinalJudgementMV();
    }

    //选中土地
    public void ClickingGroundPC() {
        // On release off UI, raycasts against layer 9 and clears all range displays before
        // handling the Grid tile that was hit. A gem tile goes to JudgingGemInformation; any other
        // tile becomes the selected ground and the info text is cleared.
        if (Input.GetMouseButtonUp(0) && !EventSystem.current.IsPointerOverGameObject())
        {

            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f, 1 << 9))
            {
                GemAttackRangeDisplay(gc.gemstone,null);
                GemAttackRangeDisplay(gc.totalSumgemstone, null);

                if (hit.collider.gameObject.tag == "Grid")
                {

                    Floor floor = hit.collider.GetComponent<Floor>();
                    if (floor.elementCategory == Floor.FloorCategory.Gem)
                    {
                        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                        Gemstone gs = floor.gem.GetComponent<Gemstone>();
                        JudgingGemInformation(gs);
                    }
                    else {
                        gc.SelectedGround(floor);
                        displayArraya.Clear();
                        GemstoneInformationBrief(null);
                        // Stone tiles offer button 7, plus button 0 when GlobalManager.gemsTheWall
                        // is 1 and the game state is 放置, then make the stone blink.
                        if (floor.elementCategory == Floor.FloorCategory.Stone)
                        {
                            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                            displayArraya.Clear();
                            displayArraya.Add(7);
                            if (GlobalManager.gemsTheWall == 1)
                            {
                                if (gc.gs == GemstoneController.GameState.放置)
                                    displayArraya.Add(0);
                            }

                            uc.OpenButtonGroup(displayArraya);
                            StoneFlashing(floor);

                        }
                        if (floor != null)
                        {
                            // A Body tile in state 放置 replaces the list with button 0 alone.
                            if (gc.gs == GemstoneController.GameState.放置 && floor.elementCategory == Floor.FloorCategory.Body)
                            {
                                AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                                displayArraya.Clear();
                                displayArraya.Add(0);
                                uc.OpenButtonGroup(displayArraya);
                            }
                        }
                    }
                }
            }
        }
    }



    //宝石信息情况判断
    public void JudgingGemInformation(Gemstone gemstone) {
        // Reads the floor from the gem, so gemstone and its floor must both be non-null. Selects
        // that floor, fills the info text and builds the button id list by game state: 放置, 保留 and
        // any other state each add a different set before opening the group.
        Floor floor = gemstone.floor;
        gc.SelectedGround(floor);
        displayArraya.Clear();
        GemstoneInformationBrief(null);

        if (floor.elementCategory == Floor.FloorCategory.Gem)
        {
            GemstoneInformationBrief(gemstone);
            displayArraya.Clear();
            displayArraya.Add(1);

            // Button 10 appears for gems in gc.totalSumgemstone, 8 for gems that can evolve, and
            // 12 for higher synthesis, which also stores the gem on uc for that action.
            if (gc.totalSumgemstone.Contains(gemstone))
            {
                displayArraya.Add(10);
            }
            if (gemstone.isEvolution)
            {
                displayArraya.Add(8);
            }
            if (gemstone.isSupersynthesis)//较高级合成
            {
                uc.supersynthesisGemstone = gemstone;
                displayArraya.Add(12);
            }
            // In 放置 the group offers upgrade and evolution. Synthesis choices are built separately
            // by uc.CompositeButtonCreation.
            if (floor!=null&&gc.gs == GemstoneController.GameState.放置)
            {
                if (gemstone.isUpgrade)
                {
                    displayArraya.Add(4);
                }
                if (gemstone.isSynthesis)
                {
                    uc.CompositeButtonCreation(gemstone);
                }
                if (gemstone.isEvolution)
                {
                    displayArraya.Add(8);
                }

                uc.OpenButtonGroup(displayArraya);
            }
            else if (floor!=null&&gc.gs == GemstoneController.GameState.保留)
            {
                // In 保留, button 2 is offered only for gems in gc.gemstone, and super upgrade adds
                // button 5.
                if (gc.gemstone.Contains(gemstone))
                {
                    displayArraya.Add(2);
                }
                if (gemstone.isUpgrade)
                {
                    displayArraya.Add(4);
                }
                if (gemstone.isSuperUpgrade)
                {
                    displayArraya.Add(5);
                }
                if (gemstone.isSynthesis)
                {
                    uc.CompositeButtonCreation(gemstone);
                }

                uc.OpenButtonGroup(displayArraya);
            }
            else if (floor!=null)
            {
                // Any other state adds upgrade and synthesis as above, button 6 when this floor is
                // gc.lastChoice and the gem has a Code, 8 for evolution and always 9. It then sets
                // the attack toggle's text and buttons from isAttackStopped.
                if (gemstone.isUpgrade)
                {
                    displayArraya.Add(4);
                }
                if (gemstone.isSynthesis)
                {
                    uc.CompositeButtonCreation(gemstone);
                }
                if (gc.lastChoice == floor && !string.IsNullOrEmpty(gemstone.Code))
                {
                    displayArraya.Add(6);

                }
                if (gemstone.isEvolution)
                {
                    displayArraya.Add(8);
                }
                displayArraya.Add(9);
                // A running gem shows the openAttack button with text 141; a stopped one shows
                // stopAttack with text 109.
                if (!gemstone.isAttackStopped)
                {
                    uc.mesAttack.text = GameData.getText("141");
                    uc.stopAttack.gameObject.SetActive(false);
                    uc.openAttack.gameObject.SetActive(true);
                }
                else
                {
                    uc.mesAttack.text = GameData.getText("109");
                    uc.stopAttack.gameObject.SetActive(true);
                    uc.openAttack.gameObject.SetActive(false);
                }
                uc.OpenButtonGroup(displayArraya);
            }
            // Category 9 overrides everything above: the list becomes just button 11, and uc
            // receives the gem's level for it.
            if (gemstone.GemCategoryDataID == 9)
            {
                displayArraya.Clear();
                displayArraya.Add(11);
                uc.transformationLevelID = gemstone.level;
                uc.OpenButtonGroup(displayArraya);
                

            }
            // Hands over the list object itself rather than a copy, so later Clear calls in this
            // class also empty what uc.gip holds.
            uc.gip.displayArraya = displayArraya;

            // The range and the selection marker come from whichever list holds the gem, with
            // gc.gemstone checked first.
            if (gc.gemstone.Contains(gemstone))
            {

                GemAttackRangeDisplay(gc.gemstone, floor);
            }
            else {

                GemAttackRangeDisplay(gc.totalSumgemstone, floor);
            }
         
        }
    
    }

    /// <summary>
    /// Touch version of ClickingGroundPC. It acts on the Ended phase of a single touch that did not
    /// begin over UI.
    /// </summary>
    public void ClickingGroundMV() {

        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended && !gc.placeGround)
            {

                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {

                    RaycastHit hit;

                    // Raycasts from Input.mousePosition, which follows the touch through Unity's
                    // touch-to-mouse simulation, on by default.
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f, 1 << 9))
                    {
                        GemAttackRangeDisplay(gc.gemstone, null);
                        GemAttackRangeDisplay(gc.totalSumgemstone, null);
                        if (hit.collider.gameObject.tag == "Grid")
                        {

                            Floor floor = hit.collider.GetComponent<Floor>();

                            if (floor != null)
                            {

                                if (floor.elementCategory == Floor.FloorCategory.Gem)
                                {
                                    AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                                    Gemstone gs = floor.gem.GetComponent<Gemstone>();
                                    JudgingGemInformation(gs);
                                }
                                else
                                {

                                    gc.SelectedGround(floor);
                                    displayArraya.Clear();
                                    GemstoneInformationBrief(null);
                                    if (floor.elementCategory == Floor.FloorCategory.Stone)
                                    {
                                        AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                                        displayArraya.Clear();
                                        displayArraya.Add(7);
                                        if (GlobalManager.gemsTheWall == 1)
                                        {
                                            if (gc.gs == GemstoneController.GameState.放置)
                                                displayArraya.Add(0);
                                        }


                                        uc.OpenButtonGroup(displayArraya);
                                        StoneFlashing(floor);
                                    }
                                    if (floor != null)
                                    {
                                        if (gc.gs == GemstoneController.GameState.放置 && floor.elementCategory == Floor.FloorCategory.Body)
                                        {
                                            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
                                            displayArraya.Clear();
                                            displayArraya.Add(0);
                                            uc.OpenButtonGroup(displayArraya);
                                        }
                                    }
                                }
                            }
                        }
                    }

                }

            }
        }
    }
    //选中敌人
    public void ClickingEnemyPC() {
        // Unlike ground selection, this does not check isClickBUtton.
        if (Input.GetMouseButtonUp(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            ClickEnemy();
        }
    }
    /// <summary>
    /// Hides the info panel when the pointer is over the board, then casts against layer 10. A hit
    /// tagged Enemy takes the Enemy component from the collider's parent, makes it gc's priority
    /// target and shows it in gc.uic.mif.
    /// </summary>
    public void ClickEnemy() {
        RemoveMonsterInformation();
        RaycastHit hit;
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f, 1 << 10))
        {
            if (hit.collider.gameObject.tag == "Enemy" && hit.collider.gameObject != null)
            {
                AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);

                Enemy ene = hit.collider.gameObject.transform.parent.GetComponent<Enemy>();

                gc.priorityObjectives(ene);
                gc.uic.mif.gameObject.SetActive(true);
                gc.uic.mif.enem = ene;
            }
        }
    }
    /// <summary>
    /// Touch version; it acts on the Ended phase of a single touch that began off UI.
    /// </summary>
    public void ClickingEnemyMV() {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended && !gc.placeGround)
            {
                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    ClickEnemy();
                }
            }
        }
    }



    //移动摄像头
    public void CameraMobilityPC() 
    {
        // Desktop pan. While the left button is held off UI and the mouse moved this frame, it
        // marks a drag and moves the camera by the axis deltas. It is skipped while a pinch zoom
        // runs.
        if (!isZoomLens) {
            // The outer platform check means this only runs on Windows or macOS, so the touch
            // branch inside is never reached from here.
            if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
            {

                if (Input.GetMouseButton(0))
                {
                    bool pointerOffUI = false;
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
                    {
                        pointerOffUI = !EventSystem.current.IsPointerOverGameObject();
                    }
                    else
                    {
                        pointerOffUI = !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
                    }

                    if (pointerOffUI)
                    {
                        if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                        {
                            isMoveLens = true;
                            isClickBUtton = false;
                            MaximumRangeMotionLens(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
                        }
                    }
                }
            }
        }
       
    }


    /// <summary>
    /// Touch pan for one finger in the Moved phase. The distance comes from the Mouse X and Mouse Y
    /// axes, not from the touch delta.
    /// </summary>
    public void CameraMobilityMV()
    {


        if (Input.touchCount == 1 && !isZoomLens)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                bool pointerOffUI = false;
                if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
                {
                    pointerOffUI = !EventSystem.current.IsPointerOverGameObject();
                }
                else
                {
                    pointerOffUI = !EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId);
                }
                if (pointerOffUI)
                {
                    if (Input.GetAxis("Mouse X") != 0 || Input.GetAxis("Mouse Y") != 0)
                    {
                        isMoveLens = true;
                        isClickBUtton = false;
                        t.text = "移动";
                        MaximumRangeMotionLens(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Moves the camera opposite to the input so the board follows the pointer, at a speed scaled
    /// by size. It then clamps x and z to the limits and pins y to uc.perspective.y. Example: size
    /// 54 and x = 1 give xt = 0.54, so the camera moves 0.54 units toward -x unless that passes
    /// minPoint.x + uc.perspective.x.
    /// </summary>
    public void MaximumRangeMotionLens(float x, float z)
    {

        float xt = x * 0.01f * size;
        float zt = z * 0.01f * size;



        Vector3 poin = gameObject.transform.position + new Vector3(-xt, 0, -zt);
        if (poin.x < minPoint.x + uc.perspective.x)
        {
            poin = new Vector3(minPoint.x + uc.perspective.x, poin.y, poin.z);
        }
        if (poin.x > maxPoint.x + uc.perspective.x)
        {
            poin = new Vector3(maxPoint.x + uc.perspective.x, poin.y, poin.z);
        }
        if (poin.z < minPoint.y + uc.perspective.z)
        {
            poin = new Vector3(poin.x, poin.y, minPoint.y + uc.perspective.z);
        }
        if (poin.z > maxPoint.y + uc.perspective.z)
        {
            poin = new Vector3(poin.x, poin.y, maxPoint.y + uc.perspective.z);
        }
        // Height is always forced to the perspective height, whatever it was before.
        if (poin.y != uc.perspective.y)
        {
            poin = new Vector3(poin.x, uc.perspective.y, poin.z);
        }
        gameObject.transform.position = poin;
    }

    //判断特殊的情况
    public void JudgingExchangeLocationPC() {
        // While a swap is pending, a release off UI that was not a drag picks the target tile.
        // Gems in gc.gemstone are refused with tip 127, and tiles without a gem object show tip
        // 143. A stone or gem tile outside that list goes to ChangePosition.
        if (Input.GetMouseButtonUp(0) && !EventSystem.current.IsPointerOverGameObject())
        {
            if (!isMoveLens) {
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f, 1 << 9))
                {
                    if (hit.collider.gameObject.tag == "Grid")
                    {
                        Floor floor = hit.collider.GetComponent<Floor>();
                        if (floor != null && floor.gem != null)
                        {
                            Gemstone gs = floor.gem.GetComponent<Gemstone>();
                            if (gc.gemstone.Contains(gs))
                            {
                                gc.uic.DisplayTips(GameData.getText("127"), 0);
                            }
                            else
                            {
                                if (floor.elementCategory == Floor.FloorCategory.Stone || floor.elementCategory == Floor.FloorCategory.Gem)
                                {

                                    ChangePosition(floor);
                                }
                            }
                        }
                        else {
                            if (!isMoveLens)
                            {
                                gc.uic.DisplayTips(GameData.getText("143"), 0);
                            }
                        }

                    }
                }
            }
        }
    }

    /// <summary>
    /// Touch version; it acts on the Ended phase of a single touch that began off UI and did not
    /// pan.
    /// </summary>
    public void JudgingExchangeLocationMV()
    {
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended && !gc.placeGround)
            {

                if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId) && !isMoveLens)
                {
                    RaycastHit hit;
                    if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100f, 1 << 9))
                    {
                        if (hit.collider.gameObject.tag == "Grid")
                        {
                            Floor floor = hit.collider.GetComponent<Floor>();
                            if (floor != null && floor.gem != null)
                            {
                                Gemstone gs = floor.gem.GetComponent<Gemstone>();
                                if (gc.gemstone.Contains(gs))
                                {
                                    gc.uic.DisplayTips(GameData.getText("127"), 0);
                                }
                                else
                                {
                                    if (floor.elementCategory == Floor.FloorCategory.Stone || floor.elementCategory == Floor.FloorCategory.Gem)
                                    {

                                        ChangePosition(floor);
                                    }
                                }
                            }
                            else
                            {
                                if (!isMoveLens)
                                {
                                    gc.uic.DisplayTips(GameData.getText("143"), 0);
                                }
                            }
                        }
                    }

                }
            }
        }

    }
    //改变宝石位置
    public void ChangePosition(Floor stoneF)
    {
        // Charges GlobalManager.changePositionGold only when gc.goldCoin covers it. Otherwise it
        // shows tip 10 and cancels the swap through uc.CancelExchange.
        if (gc.goldCoin >= GlobalManager.changePositionGold)
        {
            uc.GoldCoinDisPlay(-GlobalManager.changePositionGold);
            AudioUtils.playSoundEffect(ClickMethod.onlyClickMethod.cuttingAudios[5]);
            // The source is the gem stored in uc.changeGem; its floor swaps gem objects with
            // stoneF.
            Floor floor = uc.changeGem.floor;
            Floor stoneFloor = stoneF;
            
            
            GameObject myObject = floor.gem;
            GameObject otherObject = stoneFloor.gem;
            // Reparenting both objects here, and zeroing their local positions below, places each
            // object on the other's tile.
            myObject.transform.parent = stoneFloor.transform;

            myObject.GetComponent<Gemstone>().floor = stoneFloor;
            stoneFloor.gem = myObject;
            otherObject.transform.parent = floor.transform;
            // When the target held a gem, both tiles end up holding gems and the source floor goes
            // to Yes. When it held stone, the stone moves to the source floor, which goes to No.
            // In the stone case only the moving gem's floor link is updated.
            if (stoneFloor.elementCategory == Floor.FloorCategory.Gem)
            {
                otherObject.GetComponent<Gemstone>().floor = floor;
                floor.gem = otherObject;
                floor.StateChange(Floor.FloorState.Yes);
            }
            else
            {
                floor.gem = otherObject;
                floor.StateChange(Floor.FloorState.No);
            }

            stoneFloor.StateChange(Floor.FloorState.Yes);

            myObject.transform.localPosition = Vector3.zero;
            otherObject.transform.localPosition = Vector3.zero;


            // Clearing changePositionStat returns the next click to normal selection.
            changePositionStat = false;
            gc.GemRefreshInformation();
            uc.exchangeHints.gameObject.SetActive(false);
            uc.displayArrayButton.gameObject.SetActive(false);
            gc.uic.DisplayTips(GameData.getText("343"), 0);

            // Records the two changed floors for gc before GoldCoinPatch.
            gc.modifyGrounds.Clear();
            gc.modifyGrounds.Add(floor);
            gc.modifyGrounds.Add(stoneFloor);
            gc.GoldCoinPatch();
        }
        else
        {
            gc.uic.DisplayTips(GameData.getText("10"), 0);
            uc.CancelExchange();
        }

    }

    // 执行每帧局部更新
    void Update()
    {

        
        // Desktop platforms, editors included, use mouse input; every other platform uses touch.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.OSXEditor)
        {
            ComputerTerminal();


        }
        else
        {
            MobileTerminal();


        }
        
        // The field of view follows size while size is within the bounds, the bounds included.
        if (size >= minSize && size <= maxSize)
        {
            clickCamera.fieldOfView = size;
        }
      

    }


    /// <summary>
    /// The blink runs at the physics step, so Time.deltaTime read inside GemTwinkle gives the fixed
    /// step length.
    /// </summary>
    private void FixedUpdate()
    {
        GemTwinkle();
    }
    //攻击范围展示板
    //选择具体宝石时攻击范围
    public void GemAttackRangeDisplay(List<Gemstone> gemstone,Floor floor) {
        // With a floor, shows the range of the gem standing on it, hides every other range in the
        // list and starts a blink on that gem. With null, hides all ranges in the list and the
        // selection markers of gems not in gc.gemstone, and stops the blink.
        if (floor != null)
        {
            // gemTwinkle stays false if no gem with a range display in the list stands on this
            // floor.
            gemTwinkle = false;
            foreach (Gemstone gs in gemstone)
            {

                if (gs.attackRangeDisplay != null)
                {
                    if (gs.floor == floor)
                    {
                        uc.ShortInformationDisplay(gs, true);
                        gs.attackRangeDisplay.gameObject.SetActive(true);
                        AddFlicker(floor);
                        gemTwinkle = true;
                        // Adding 0.7 pushes the blink timer over its 0.7 threshold, so the next
                        // GemTwinkle step flips at once instead of waiting.
                        itemTwinkle += 0.7f;

                    }
                    else {

                        gs.attackRangeDisplay.gameObject.SetActive(false);
                    }

                }
            }
            // The selection marker is created once per floor from gc.gridSelection, parented to
            // the floor and tracked in gc.groundDisplays. Later selections only reactivate it.
            if (floor.selectDisplayObject != null)
            {
                floor.selectDisplayObject.gameObject.SetActive(true);
            }
            else
            {
                GameObject selectDisplayObject = GameObject.Instantiate(gc.gridSelection, floor.transform.position, Quaternion.identity);
                selectDisplayObject.transform.SetParent(floor.transform);
                floor.selectDisplayObject = selectDisplayObject;
                gc.groundDisplays.Add(selectDisplayObject);
            }
            
        }
        else {
            uc.ShortInformationDisplay(null, false);
            foreach (var gs in gemstone)
            {
                if (gs.attackRangeDisplay != null)
                {
                    gs.attackRangeDisplay.gameObject.SetActive(false);
                    if (gs.floor.selectDisplayObject != null)
                    {
                        if (!gc.gemstone.Contains(gs))
                        {
                            gs.floor.selectDisplayObject.gameObject.SetActive(false);
                        }
                    }
                }
            }
            gemTwinkle = false;
        }

    }

    //宝石石墙闪烁
    public void StoneFlashing(Floor floor)
    {
        // Starts the blink when a stone in gc.stoneAggregate has this floor as its parent tile.
        if (floor != null)
        {
            foreach (GameObject stone in gc.stoneAggregate)
            {
                if (stone.transform.parent.GetComponent<Floor>() == floor)
                {

                    AddFlicker(floor);
                    gemTwinkle = true;
                    itemTwinkle += 0.7f;

                }

            }
        }
        else
        {

            foreach (GameObject stone in gc.stoneAggregate)
            {
                AddFlicker(floor);
                gemTwinkle = false;
            }

        }
    }
    //底部button显示文字信息
    public void GemstoneInformationBrief(Gemstone gs)
    {
        // Builds the text under the button group: the gem title; then label 18 and the level when
        // the gem has a Code; then levelGold, label 28 and the title of the gem that levelUp
        // points to in GemData when levelUp is positive. Null writes an empty string.
        string text = "";
        if (gs != null)
        {

            text += gs.Title+"  ";
            if (!string.IsNullOrEmpty(gs.Code))
            {
                text += GameData.getText("18") + gs.level+"  ";
            }
            if (gs.levelUp > 0)
            {
                string title = GameData.getSingleData<GemData>(gs.levelUp).Title;
                text += gs.levelGold+ GameData.getText("28") + "=>" + title;
            }
            uc.buttonGroupInformation.text = text;
        }
        else {
            uc.buttonGroupInformation.text = text;
        }
    }

    /// <summary>
    /// Accumulated rotation, which RotationMV keeps within zero and UpperBoundRotation on each
    /// axis.
    /// </summary>
    public Vector2 rotationBaseNumber;
    //双指旋转
    float lateralRotation;
    float longitudinalRotation;
    public Vector2 UpperBoundRotation;
    /// <summary>
    /// With two fingers both moving, adds the axis deltas to rotationBaseNumber. An x inside the
    /// open range (0, UpperBoundRotation.x) calls TransverseCamera; otherwise a y outside its range
    /// resets the total to UpperBoundRotation.
    /// </summary>
    public void RotateMobileCamera()
    {
        if (Input.touchCount == 2)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                if (Input.GetTouch(1).phase == TouchPhase.Moved)
                {
                    Vector2 axisDelta = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
                    if (axisDelta.x!=0||axisDelta.y!=0)
                    {
                        isClickBUtton = false;
                        rotationBaseNumber += axisDelta;
                        if (rotationBaseNumber.x < UpperBoundRotation.x && rotationBaseNumber.x > 0)
                            TransverseCamera(axisDelta.x);
                        else
                        {
                            if (!(rotationBaseNumber.y < UpperBoundRotation.y) || !(rotationBaseNumber.y > 0))
                            {
                                rotationBaseNumber = UpperBoundRotation;
                            }
                        }
                    }


                }
            }
        }
    }

    /// <summary>
    /// Midpoint of the two touches from the previous RotationMV call; it starts at zero.
    /// </summary>
    Vector2 lastPos;
    public void TransverseCamera(float f)
    {
    }
    //移动端旋转操作
    public void RotationMV()
    {
        // Moves the stored rotation by how far the two-finger midpoint moved since the last call,
        // clamping each axis to [0, UpperBoundRotation]. Example: with lastPos at zero and fingers
        // at (300,200) and (500,400), the midpoint is (400,300), so the lateral rotation grows by
        // 400 before clamping.
        if (Input.touchCount >= 2 )
        {
            lateralRotation = rotationBaseNumber.x;
            longitudinalRotation = rotationBaseNumber.y;

            Vector2 midpoint = (Input.GetTouch(0).position + Input.GetTouch(1).position) / 2;

            Vector2 delta = midpoint - lastPos;
            lateralRotation += delta.x;
            if (lateralRotation > UpperBoundRotation.x)
            {
                lateralRotation = UpperBoundRotation.x;
            }
            if (lateralRotation < 0)
            {
                lateralRotation = 0;
            }

            longitudinalRotation += delta.y;
            if (longitudinalRotation > UpperBoundRotation.y)
            {
                longitudinalRotation = UpperBoundRotation.y;
            }
            if (longitudinalRotation < 0)
            {
                longitudinalRotation = 0;
            }



            TransverseCamera(lateralRotation);
            rotationBaseNumber = new Vector2(lateralRotation, longitudinalRotation);
            lastPos = midpoint;
        }

    }

    //移动端镜头缩放
    float zoomValue = 0;
    /// <summary>
    /// Pinch zoom: compares this frame's finger distance with the last one, shrinking size when the
    /// fingers spread and growing it when they close, then clamps to [minSize, maxSize].
    /// </summary>
    public void CameraZoomingMV() {
        if (Input.touchCount >= 2)
        {
            isZoomLens = true;
            float distance = Vector3.Distance(Input.GetTouch(0).position, Input.GetTouch(1).position);

            // zoomValue 0 marks a new pinch, so the first frame uses its own distance and changes
            // nothing.
            if (zoomValue == 0)
            {
                zoomValue = distance;
            }
            // Example: a distance of 110 against 100 gives value 1.1, so size 54 drops by 5.4 to
            // 48.6. A distance of 100 against 110 raises 54 by 5.4 to 59.4.
            if (distance > zoomValue)//绽放镜头变小
            {
                float value = distance / zoomValue;
                size -= size * (value - 1);
            }
            else//镜头拉大
            {
                float value = zoomValue / distance;
                size += size * (value - 1);

            }
            zoomValue = distance;

            if (size > maxSize)
            {
                size = maxSize;
            }
            if (size < minSize)
            {
                size = minSize;
            }

            
        }
        else if (Input.touchCount <= 0&& isZoomLens) {
            isZoomLens = false;
        }

        if (Input.touchCount > 0)
        {
            // Clearing zoomValue when either finger of the pinch ends makes the next pinch start
            // from its own distance rather than the one from the last gesture.
            if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.touchCount > 1 && Input.GetTouch(1).phase == TouchPhase.Ended)
            {
                zoomValue = 0;
            }
        }
    }


    //电脑端镜头缩放
    public void CameraZoomingPC()
    {
        // Each scroll step changes size by 2, and scrolling down raises it. The bound is checked
        // before the step, so size can end up to 2 past maxSize or minSize; Update then stops
        // copying it to the field of view until it comes back in range.
        if (Input.GetAxis("Mouse ScrollWheel") < 0 && size <= maxSize)
        {
            size = size + 2;
        }
        if (Input.GetAxis("Mouse ScrollWheel") > 0 && size >= minSize )
        {
            size = size - 2;
        }
    }
   
    //宝石闪烁
    [System.NonSerialized]
    List<GameObject> twinkleObjects = new List<GameObject>();
    /// <summary>
    /// True while the blink targets are shown, so the next flip hides them.
    /// </summary>
    bool openTwinkle = true;
    /// <summary>
    /// Seconds since the last flip; callers raise it by 0.7 to force an immediate flip.
    /// </summary>
    float itemTwinkle = 0.7f;

    //更改勾选宝石闪烁
    public void AddFlicker(Floor floor)
    {
        // Reactivates the previous blink targets before replacing them, so an object hidden
        // mid-blink is not left hidden.
        if (twinkleObjects.Count > 0)
        {
            foreach (var ag in twinkleObjects)
            {
                if (ag != null)
                {
                    ag.SetActive(true);
                }
            }
        }
        twinkleObjects.Clear();
        // Needs floor.gem set. A gem with more than one child blinks each child of its Gemstone.ab
        // object; otherwise the gem object itself blinks.
        if (floor.gem.transform.childCount > 1)
        {
            for (int i = 0; i < floor.gem.GetComponent<Gemstone>().ab.transform.childCount; i++)
            {
                twinkleObjects.Add(floor.gem.GetComponent<Gemstone>().ab.transform.GetChild(i).gameObject);
            }
        }
        else
        {
            twinkleObjects.Add(floor.gem.transform.gameObject);
        }
    }

    /// <summary>
    /// Set while blinking, so that a single restore pass runs after gemTwinkle goes false.
    /// </summary>
    bool stopTwinkle;
    public void GemTwinkle()
    {
        // Each fixed step while gemTwinkle is set adds the step time. Once the timer passes 0.7 s,
        // the targets flip between hidden and shown and the timer resets. Only one flip happens
        // per step, because the first branch resets the timer before the second checks it. When
        // gemTwinkle turns false, stopTwinkle makes one pass that leaves every target shown.
        if (twinkleObjects.Count > 0)
        {
            if (gemTwinkle)
            {
                stopTwinkle = true;
                // Example: with a 0.02 s fixed step, a flip happens about every 36 steps.
                itemTwinkle += Time.deltaTime;
                if (itemTwinkle > 0.7f && openTwinkle)
                {
                    foreach (var ag in twinkleObjects)
                    {
                        if (ag != null)
                        {
                            ag.SetActive(false);
                        }
                    }
                    itemTwinkle = 0;
                    openTwinkle = false;
                }
                if (itemTwinkle > 0.7f && !openTwinkle)
                {
                    foreach (var ag in twinkleObjects)
                    {
                        if (ag != null)
                        {
                            ag.SetActive(true);
                        }
                    }
                    itemTwinkle = 0;
                    openTwinkle = true;
                }
            }
            else
            {
                if (stopTwinkle)
                {
                    if (twinkleObjects.Count > 0)
                    {
                        foreach (var ag in twinkleObjects)
                        {
                            if (ag != null)
                            {
                                ag.SetActive(true);
                            }
                        }
                    }
                    stopTwinkle = false;
                }
            }
        }
    }
    /// <summary>
    /// Turns the blink on or off. Gem and stone selection set it, and hiding the ranges clears it.
    /// </summary>
    [System.NonSerialized]
    public bool gemTwinkle = false;
}
