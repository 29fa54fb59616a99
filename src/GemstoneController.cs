/*
 * Runs one scene's maze-defence loop. GameUpdate is called from Update on every frame and steps
 * the GameState machine through several stages: placing gems, keeping them, spawning a wave of
 * enemies along the found path or a fixed flight path, and ending the round. Revive and reward
 * branches follow a failure. CreateGem adds each gem placed in a round to gemstone, while
 * totalSumgemstone is the set that abilities, saving and the global merge checks iterate; the
 * merge checks first clear every hint with EraseStatus and then rebuild it. Wave stats come from
 * getNextMonster and getMonsterModel, and MonsterAttributes may replace them with values saved for
 * the same wave. Progress is written to the user data through GlobalManager after each round and
 * read back by ReadProgress, which GCRefreshData runs after setting the static gc, because loading
 * reaches shared lists through gc.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/**
 * 宝石迷宫游戏控制器,对象实例（场景唯一）
 * */
public class GemstoneController : MonoBehaviour
{
    /// <summary>
    /// Static handle to the active controller, assigned in GCRefreshData each time the component is
    /// enabled. Loading code and gems reach shared lists through it (for example
    /// gc.totalSumgemstone in ReadProgress), so it has to be set before ReadProgress runs.
    /// </summary>
    [System.NonSerialized]
    public static GemstoneController gc;

    /// <summary>
    /// The floor last picked by SelectedGround. CreateGem, TestCreateGems and LabyrinthBlocking all
    /// act on it, so a floor must have been selected before they are called.
    /// </summary>
    public static Floor groundCurrent;

    [System.NonSerialized]
    public Quaternion basicAngle;

    public List<Material> material = new List<Material>();

    /// <summary>
    /// Gem prefabs, indexed by GlobalManager.GetGemModelID(gemID, 2) in LocationGeneratesGemstones.
    /// </summary>
    public List<GameObject> gem = new List<GameObject>();
    /// <summary>
    /// Flying enemy prefabs. MonsterSpecies uses the list's Count as a modulus when choosing an
    /// index, so the list must not be empty once a fly wave is reached.
    /// </summary>
    public List<GameObject> enmF = new List<GameObject>();
    /// <summary>
    /// Land enemy prefabs, chosen the same way for land waves. TestCreateEnms indexes this list
    /// directly with the ID it is given.
    /// </summary>
    public List<GameObject> enmG = new List<GameObject>();
    /// <summary>
    /// Stone prefabs, picked with the user's ChooseStone value minus one, so that value is expected
    /// to start at 1.
    /// </summary>
    public List<GameObject> stone = new List<GameObject>();

    public UIController uic;
    public UIMainController umc;
    public ClickMethod cm;

    /// <summary>
    /// Enemies alive in the current wave, kept in priority order: priorityObjectives moves the
    /// chosen target to index 0. CreateMonster appends to the list, and 出怪结束 only closes the round
    /// once the list is empty again.
    /// </summary>
    public List<Enemy> enemySet = new List<Enemy>();
    /// <summary>
    /// Gems created by CreateGem in the current placement round. RefreshGemstoneStatus and
    /// SyntheticHintsText read this list, and RestoreData empties their floors and destroys them.
    /// </summary>
    public List<Gemstone> gemstone = new List<Gemstone>();
    /// <summary>
    /// Gems that passive abilities (FixedUpdate), round-end abilities, series bonuses, global
    /// super-synthesis and saved progress all iterate. Progress loading, RandomPlacement and
    /// TestCreateGems fill it.
    /// </summary>
    public List<Gemstone> totalSumgemstone = new List<Gemstone>();

    /// <summary>
    /// Stones created by LocationGeneratesGemstones with ID 0. Each stone is parented to its floor,
    /// and RestoreData relies on that to set the floor back to Empty.
    /// </summary>
    public List<GameObject> stoneAggregate = new List<GameObject>();

    /// <summary>
    /// Every floor of the grid. Order matters: PreservationProgress saves floor states in list
    /// order and ReadProgress restores them by position, and flightPath reads the floor with ID n
    /// from index n - 1.
    /// </summary>
    public List<Floor> gst = new List<Floor>();   
    /// <summary>
    /// Turning floors stored at slot turningPointID - 1. ScreeningGrid and StorageGrid write by
    /// index, so the list must already hold enough slots. Test enemies use it as their route.
    /// </summary>
    public List<Floor> turningset = new List<Floor>();
    /// <summary>
    /// Pathfinding elements of the turning points, in route order; Pathfinding finds a path between
    /// each consecutive pair. ScreeningGrid and StorageGrid append to this list, and RestoreData
    /// clears it.
    /// </summary>
    public List<Element> turningPoint = new List<Element>(8); 
    /// <summary>
    /// Turning point transforms stored at index turningPointID. Index 0 is the spawn position used
    /// by CreateMonster and TestCreateEnms.
    /// </summary>
    public List<Transform> turningPointSet = new List<Transform>();       

    /// <summary>
    /// Selection markers created by SelectedGround, at most one per floor. CloseGroundDisplay hides
    /// them and RestoreData destroys them.
    /// </summary>
    public List<GameObject> groundDisplays = new List<GameObject>();	
	
    /// <summary>
    /// Health bar prefab. A copy is made for every spawned enemy and parented under enemyUIPoint.
    /// </summary>
    public Slider enemyHpPar;
	/// <summary>
	/// Screen-space parent for enemy health bars and gem name labels. RestoreData destroys all of
	/// its children.
	/// </summary>
	public GameObject enemyUIPoint;

    /// <summary>
    /// Floating text prefab, copied by ProjectileDisplay and ProjectileDisplayGold.
    /// </summary>
    public EffectFontDisplay gemGoldPar;

    /// <summary>
    /// Ground variants. DisplayGround shows only the one at index ChooseGround - 1.
    /// </summary>
    public List<GameObject> groundS = new List<GameObject>(); 
    /// <summary>
    /// Starting gold. GCRefreshData and RestoreData both recompute it as this constant plus the
    /// Gold talent bonus.
    /// </summary>
    [System.NonSerialized]
    public int goldCoin = Consts.START_COIN_COUNT;
    [System.NonSerialized]
    public int baseBloodVolume = Consts.BASAL_BLOOD_VOLUME;
    /// <summary>
    /// A pending boosted draw, read by RandomGem and RandomGemstonesID. x is the gem type (0 means
    /// nothing pending), y is the grade, and z is a percent chance compared with a roll from 1 to
    /// 100. It is reset to zero once used and at each 提示放置 prompt.
    /// </summary>
    [System.NonSerialized]
    public Vector3 increaseProbability = new Vector3(0, 0, 0);

    [System.NonSerialized]
    public List<Formula> formulas = new List<Formula>();
    public List<GemNameText> gemNames = new List<GemNameText>();
    
    /// <summary>
    /// Display switches copied from the user settings by UpdateSettingsInformation; DisplayGemName
    /// also updates the name flag.
    /// </summary>
    [System.NonSerialized]
    public bool doesGemstoneNameAppear;
    [System.NonSerialized]
    public bool gemInformationDisplay;
    [System.NonSerialized]
    public bool retainingScreenDisplay;
    
    /// <summary>
    /// Priority markers, one created with each spawned enemy. All of them are destroyed together at
    /// the next 提示放置 prompt.
    /// </summary>
    private List<Sign> signs = new List<Sign>();
    /// <summary>
    /// Current state of the round machine that GameUpdate switches on.
    /// </summary>
    public GameState gs;
    public GameObject gridSelection;
    public CreateGrid cg;

    /// <summary>
    /// Floors indexed by [row, column]. ScreeningGrid builds it from cg.numberGrids, using y as the
    /// row count and x as the column count.
    /// </summary>
    public Floor[,] gstArray;
    /// <summary>
    /// Route given to land enemies. RandomEnm sets it to the first line found by Pathfinding.
    /// </summary>
    public List<Floor> resultPath;

    [System.NonSerialized]
    public List<Floor> stoneWallS = new List<Floor>();
    private Enemy replaceTargetA;
	private Enemy replaceTargetB;
    /// <summary>
    /// Marker of the enemy that currently has priority. It is hidden when another target is chosen.
    /// </summary>
    private Sign currentSign;
    /// <summary>
    /// Fixed route for flying enemies. ReadProgress builds it once from Consts.FLIGHT_PATH_IDS.
    /// </summary>
    [System.NonSerialized]
    public List<Floor> flightPath = new List<Floor>();

    /// <summary>
    /// Pathfinding grid created in ReadProgress. Each element is linked to the floor with the same
    /// row and column.
    /// </summary>
    public Element[,] elements;
	public GameObject basePreset;
    public GameObject guidePreset;
    /// <summary>
    /// Floating texts spawned so far, kept so that RestoreData can destroy any that are still
    /// alive.
    /// </summary>
    private List<EffectFontDisplay> effectFontDisplays = new List<EffectFontDisplay>();
    
    [System.NonSerialized]
    public bool placeGround;
    public Sign sign;
    
    public List<Image> icons = new List<Image>();
    
    public NewFingerGuidePanel nfgp;

    public RecordPanel rp;

    public GameObject SkillEffects;

    public GemNameText gemName;

    public GemstoneName gn;

    public Unit globleUnit;

    /// <summary>
    /// Current wave number. It drives every monster formula and reward tier, and rises on 开始, on 继续
    /// and when a round ends.
    /// </summary>
    [System.NonSerialized]
    public int wave;
    /// <summary>
    /// Path length and stone and gem counts last computed by BasicInformationRefresh.
    /// </summary>
    [System.NonSerialized]
    private int length;
    [System.NonSerialized]
    private int stoneNumber;
    [System.NonSerialized]
    private int basicGemNumber;
    [System.NonSerialized]
    private int synthGemNumber;
    [System.NonSerialized]
    public Floor lastChoice;
    /// <summary>
    /// Gems still to place this round. CreateGem decrements it, and 放置 moves on once it reaches 0.
    /// </summary>
    [System.NonSerialized]
    public int numberStones;
    /// <summary>
    /// The round's full placement allowance, used for the "placed/total" message.
    /// </summary>
    [System.NonSerialized]
    public int numberStonesBase;
    [System.NonSerialized]
    public int diamondsCoin;
    /// <summary>
    /// Type and grade chosen by RandomGem, RandomGemstonesID or RandomPlacement. CreateGem and
    /// RandomPlacement use the pair to look up a GemData ID.
    /// </summary>
    [System.NonSerialized]
    public int gemType;
    [System.NonSerialized]
    public int gemGrade;
    /// <summary>
    /// Grade weights for the current quality level, loaded in RandomGem and RandomGemstonesID.
    /// </summary>
    [System.NonSerialized]
    public int[] gemProbability;
    /// <summary>
    /// Per-wave enemy settings. MonsterSpecies, getNextMonster, getMonsterModel and
    /// MonsterAttributes write them, and CreateMonster copies them onto each enemy it spawns.
    /// </summary>
    [System.NonSerialized]
    public MoveCategory enmClass;
    /// <summary>
    /// Counts down as enemies spawn. enmNumberRecord keeps the wave's full count for the display
    /// and for saving.
    /// </summary>
    [System.NonSerialized]
    public int enmNumber;
    [System.NonSerialized]
    public int enmNumberRecord;
    [System.NonSerialized]
    public long enmHp;
    [System.NonSerialized]
    public int enmSpeed;
    [System.NonSerialized]
    public int enmAttack;
    [System.NonSerialized]
    public int enmGold;
    [System.NonSerialized]
    public int enmArmor;
    [System.NonSerialized]
    public bool enmBoss;
    [System.NonSerialized]
    public int currentEnemyID;
    /// <summary>
    /// Prefab indices into enmF and enmG chosen by MonsterSpecies and used by CreateMonster.
    /// </summary>
    private int enemyFlyCurrentID;
    private int enemyLanCurrentID;
    [System.NonSerialized]
    public List<TalentGemAdd> talentGem = new List<TalentGemAdd>(); //这一轮对塔的加成
    /// <summary>
    /// Scratch list of distinct IDs shared by RetainGem, SyntheticSlate and AddingSyntheticAIDS.
    /// RetainGem creates it, so SyntheticSlate needs RetainGem to have run first, which
    /// RefreshGemstoneStatus ensures.
    /// </summary>
    private List<int> towerIds;
    private List<int> auxiliaryIds = new List<int>();
    private int auxiliaryCount;
    /// <summary>
    /// Time since the last spawn, and the random wait drawn on every frame in CreateMonster.
    /// </summary>
    private float spawnTimer;
    private float spawnDelay;
    /// <summary>
    /// Copies of the BasicInformationRefresh counts, written into saved progress.
    /// </summary>
    [System.NonSerialized]
    public int leng;
    private int ston;
    private int basic;
    private int synth;
    /// <summary>
    /// Read position in the user data's gemNumber list for the current round; see
    /// ReadGemstoneProgress.
    /// </summary>
    public int ReadGemstoneProgressID;
    public DateTime allAttackFaceTime; //群体攻速Buff生效时间
    public DateTime allLuckTime; //群体幸运Buff生效时间
    public float allLuckBonus;//群体幸运增幅(加法)
    [System.NonSerialized]
    public List<Floor> modifyGrounds = new List<Floor>();

    /// <summary>
    /// Scratch ID lists for the synthesis hint text.
    /// </summary>
    private List<int> listID = new List<int>();
    private List<int> gemsID = new List<int>();
    private List<int> pastsID = new List<int>();

    /// <summary>
    /// Clears the shared unit's buffs and loads its fixed abilities, so that buffUpdateSystem in
    /// Update starts from a clean state.
    /// </summary>
    void Start()
    {
        //初始化全局全体单位
        this.globleUnit.Buffs.Clear();
        this.globleUnit.AllAbilitysSetData(Consts.GLOBLE_UNIT_ABILITYS);
    }

    /// <summary>
    /// 更新游戏设置
    /// </summary>
    public void UpdateSettingsInformation()
    {
        // Each user switch shows or hides an icon at a fixed index in icons, from 0 through 10, so
        // that list must hold at least 11 entries. Some switches are also copied into
        // GlobalManager or onto this controller. The user data is saved at the end.
        UserData userData = GlobalManager.getUserData();
        if (userData.DoesGemstoneNameAppear == (int)StatusType.Off)
        {
            this.doesGemstoneNameAppear = false;
            this.DisplayGemName(false);
            this.icons[0].gameObject.SetActive(false);
        }
        else
        {
            this.doesGemstoneNameAppear = true;
            this.DisplayGemName(true);
            this.icons[0].gameObject.SetActive(true);
        }

        if (userData.GemInformationDisplay == (int)StatusType.Off)
        {
            this.gemInformationDisplay = false;
            this.icons[1].gameObject.SetActive(false);

        }
        else
        {
            this.gemInformationDisplay = true;
            this.icons[1].gameObject.SetActive(true);
        }

        if (userData.RetainingScreenDisplay == (int)StatusType.Off)
        {
            this.retainingScreenDisplay = false;
            this.icons[2].gameObject.SetActive(false);
            // With the option off, icon 3 sits at x 75 instead of 120 and icon 4 at x 250 instead
            // of 290.
            this.icons[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(75, 80);
            this.icons[4].GetComponent<RectTransform>().anchoredPosition = new Vector2(250, -380);

        }
        else
        {
            this.retainingScreenDisplay = true;
            this.icons[2].gameObject.SetActive(true);
            this.icons[3].GetComponent<RectTransform>().anchoredPosition = new Vector2(120, 80);
            this.icons[4].GetComponent<RectTransform>().anchoredPosition = new Vector2(290, -380);
        }

        if (userData.StatisticalInformation == (int)StatusType.Off)
        {
            this.icons[5].gameObject.SetActive(false);
            this.icons[6].gameObject.SetActive(false);
        }
        else
        {
            this.icons[5].gameObject.SetActive(true);
            this.icons[6].gameObject.SetActive(true);
        }

        if (userData.GuidancePresupposition == (int)StatusType.Off)
        {
            this.icons[7].gameObject.SetActive(false);
        }
        else
        {
            this.icons[7].gameObject.SetActive(true);
        }


        if (userData.DeathPause == (int)StatusType.Off)
        {
            this.icons[8].gameObject.SetActive(false);
            GlobalManager.seathPause = (int)StatusType.Off;
        }
        else
        {
            this.icons[8].gameObject.SetActive(true);
            GlobalManager.seathPause = (int)StatusType.On;
        }

        if (userData.GemsTheWall == (int)StatusType.Off)
        {
            this.icons[9].gameObject.SetActive(false);
            GlobalManager.gemsTheWall = (int)StatusType.Off;
        }
        else
        {
            this.icons[9].gameObject.SetActive(true);
            GlobalManager.gemsTheWall = (int)StatusType.On;
        }
        //飘字文本提示
        if (userData.GemTextPrompt == (int)StatusType.Off)
        {
            this.icons[10].gameObject.SetActive(false);
            GlobalManager.gemTextPrompt = (int)StatusType.Off;
        }
        else
        {
            this.icons[10].gameObject.SetActive(true);
            GlobalManager.gemTextPrompt = (int)StatusType.On;
        }

        GlobalManager.saveUserData(userData);
    }



    /// <summary>
    /// 建立宝石的名字，让名字可以随着宝石的移动而移动
    /// </summary>
    public void EstablishGemName(Gemstone gem)
    {
        // The label starts at the screen point of a spot 2 units above the gem. SetParent with
        // false keeps that value as its local position under enemyUIPoint. The gem and the label
        // then refer to each other, and the label is tracked in gemNames so it can later be hidden
        // or removed.
        var gemName = Instantiate(this.gemName, WorldToUI(gem.transform.position + new Vector3(0, 2, 0)), Quaternion.identity);

        gemName.transform.SetParent(this.enemyUIPoint.transform, false);
        gem.gnt = gemName;
        gemName.gem = gem;
        // Gems with a Code show it; all others show their abbreviation.
        if (gem.Code != null)
        {
            gemName.gemName.text = gem.Code;
        }
        else
        {
            gemName.gemName.text = gem.NameAbbreviation;
        }

        // New labels follow the current name setting, so they match labels shown or hidden
        // earlier.
        gemName.gameObject.SetActive(doesGemstoneNameAppear);
        this.gemNames.Add(gemName);


    }

    /// <summary>
    /// 刷新宝石的位置
    /// </summary>
    public void RefreshGemPostion(bool isopen)
    {
        // Shows or hides every tracked label. Unlike DisplayGemName, it leaves
        // doesGemstoneNameAppear unchanged.
        if (isopen)
        {
            foreach (var gemName in this.gemNames)
            {
                gemName.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (var gemName in this.gemNames)
            {
                gemName.gameObject.SetActive(false);
            }
        }
    }




    /// <summary>
    /// 真正的API世界坐标转屏幕坐标，UI跟随物体移动
    /// </summary>
    public Vector3 WorldToUI(Vector3 point)
    {
        // Uses the main camera. x and y come back in screen pixels and z is the depth from the
        // camera.
        return Camera.main.WorldToScreenPoint(point);
    }



    /// <summary>
    /// 关闭所有宝石名称显示
    /// </summary>
    public void DisplayGemName(bool isDis)
    {
        // Also stores the choice, so labels made later by EstablishGemName start with the same
        // visibility.
        foreach (var gemName in this.gemNames)
        {
            gemName.gameObject.SetActive(isDis);
        }
        this.doesGemstoneNameAppear = isDis;
    }

    /// <summary>
    /// 移除宝石的名字，当宝石被覆盖的时候
    /// </summary>
    public void RemoveGemName(Gemstone gem)
    {
        // The scan keeps the last label whose gem matches, and only that label is removed and
        // destroyed. Nothing happens when the gem has no label.
        GemNameText gn = null;
        foreach (GemNameText gemName in gemNames)
        {
            if (gemName.gem == gem)
            {
                gn = gemName;
            }
        }

        if (gn != null)
        {
            this.gemNames.Remove(gn);
            Destroy(gn.gameObject);
        }
    }

    /// <summary>
    /// 销毁所有的宝石名称
    /// </summary>
    public void DestructionGemName()
    {
        // Destroys every label and then empties the list, so no destroyed label stays referenced.
        foreach (GemNameText gemName in gemNames)
        {
            Destroy(gemName.gameObject);
        }

        gemNames.Clear();
    }


    /// <summary>
    /// 飘字显示（合成的加成）
    /// </summary>
    public void ProjectileDisplay(string content, Color color,GameObject gs,Vector3 vs)
    {
        // Runs only when the floating text setting is on; ProjectileDisplayGold below ignores that
        // setting. Both use the prefab on gc, so gc must already be set.
        if (GlobalManager.gemTextPrompt == (int)StatusType.On)
        {
            var gemDisplay = Instantiate(gc.gemGoldPar);
            gemDisplay.content = content;
            gemDisplay.color = color;
            gemDisplay.gs = gs;
            gemDisplay.vs = vs;
            effectFontDisplays.Add(gemDisplay);
        }
    }

    public void ProjectileDisplayGold(string content, Color color, GameObject gs, Vector3 vs)
    {
        var gemDisplay = Instantiate(gc.gemGoldPar);
        gemDisplay.content = content;
        gemDisplay.color = color;
        gemDisplay.gs = gs;
        gemDisplay.vs = vs;
        effectFontDisplays.Add(gemDisplay);
    }


    /// <summary>
    /// 实施生效宝石或怪物攻击行为
    /// </summary>
    /// <param name="target">目标对象</param>
    public void ImplementEffects(Transform target,float size)
    {
        
        // The effect appears 0.2 above the target, is scaled on X and Z by size with Y kept at 1,
        // and is destroyed after 2 seconds.
        GameObject obj = Instantiate(SkillEffects, target.position+new Vector3(0,0.2f,0), Quaternion.identity);
        obj.transform.localScale = new Vector3(size, 1, size);
        Destroy(obj, 2);

    }


    private void OnEnable()
    {

        // The full setup reruns each time the component is enabled, not only once.
        GCRefreshData();
    }


    public void GCRefreshData()
    {
        // Talent bonuses are rebuilt first because the starting gold reads talentsAdd. gc is
        // assigned before ReadProgress, since loading reaches lists through it.
        RefreshTalentBonus();
        var user = GlobalManager.getUserData();
        goldCoin = (int)user.talentsAdd[(int)GeniusType.Gold] + Consts.START_COIN_COUNT;
        this.uic.goldNumber.text = goldCoin.ToString();
        baseBloodVolume = Consts.BASAL_BLOOD_VOLUME;
        this.uic.baseHp.text = baseBloodVolume.ToString();
        this.placeGround = false;
        this.ReadGemstoneProgressID = 0;
        // Gems, stones and enemies are spawned turned 180 degrees about Y.
        this.basicAngle = Quaternion.Euler(new Vector3(0, 180, 0));
        gc = this;
        this.ReadProgress();
        this.UpdateSettingsInformation();
    }



    public void DisplayGround()
    {
        // Hides all ground variants and then shows the chosen one. A ChooseGround of 0 means none
        // has been chosen, so the first variant is added to the purchases and selected.
        var userData = GlobalManager.getUserData();
        foreach (var ground in groundS)
        {
            ground.gameObject.SetActive(false);
        }
        if (userData.ChooseGround == 0)
        {
            userData.PurchaseGroud.Add(1);
            userData.ChooseGround = 1;
        }
        groundS[userData.ChooseGround - 1].gameObject.SetActive(true);
    }



    /// <summary>
    /// 初始化Floor的 元素中心点的数据是空的
    /// </summary>
    public void IrrigationData()
    {
        // Walks the 33 by 33 cells, matching the size ReadProgress gives elements. For each cell
        // it finds the floor with that row and column, clears the element's category and links the
        // two both ways. Every cell needs a floor in gst, otherwise floor is null and the
        // assignment throws. Each lookup is a linear scan of gst.
        for (var i = 0; i < 33; i++)
        {
            for (var j = 0; j < 33; j++)
            {
                var floor = gst.FirstOrDefault(a => a.row == i && a.column == j);
                elements[i, j].elementCategory = ElementCategory.Nothing;
                floor.elemt = elements[i, j];
                elements[i, j].body = floor;
            }
        }
    }

    /// <summary>
    /// 覆盖实现对Floor和Element的GC引用的赋值
    /// </summary>
    public void CopyGround()
    {
        // Same two-way linking as IrrigationData, but element categories are left as they are.
        for (var i = 0; i < 33; i++)
        {
            for (var j = 0; j < 33; j++)
            {
                var floor = gst.FirstOrDefault(a => a.row == i && a.column == j);

                floor.elemt = elements[i, j];
                elements[i, j].body = floor;
            }
        }
    }


    /// <summary>
    /// 为出怪提供优先目标
    /// </summary>
    public void priorityObjectives(Enemy target)
    {
        // Does nothing with no live enemies or a null target. Otherwise the previous marker is
        // hidden and the target's marker shown.
        if (enemySet.Count > 0 && target != null)
        {

            if (currentSign !=null)
            {
                 currentSign.gameObject.SetActive(false);
            }

            target.sign.gameObject.SetActive(true);
            currentSign = target.sign;


            // Moves the target to the front and shifts the enemies before it back by one. Example:
            // [A, B, C, D] with target C. Index 0 becomes C with A held; at i = 1, B is replaced
            // by A and B is held; at i = 2 the target is found and replaced by B. The result is
            // [C, A, B, D].
            if (enemySet[0] != target)
            {
                replaceTargetA=enemySet[0];
                enemySet[0] = target;
                for (var i=1;i<enemySet.Count;i++)
                {
                    if(enemySet[i] == target)
                    {
                        enemySet[i] = replaceTargetA;
						break;
                    }
                    else
                    {
                        replaceTargetB = enemySet[i];
                        enemySet[i] = replaceTargetA;
                        replaceTargetA = replaceTargetB;
                    }
                }

            }
        }
    }



    /// <summary>
    /// 实现寻路算法
    /// </summary>
    public void Pathfinding()
    {
        // Joins the paths between each pair of consecutive turning points into a single line,
        // stored as the only entry of uic.lines.
        uic.lines = new List<List<Floor>>();

        List<Floor> line = new List<Floor>();

        List<Element> list = turningPoint;

        if (list.Count > 0)
        {
            // With fewer than two turning points the loop does not run, and lines holds one empty
            // line, which LabyrinthBlocking treats as blocked.
            for (int i = 0; i < list.Count - 1; i++)
            {
                List<Element> tp = PathFinder.find(list[i], list[i + 1], elements);
                if (tp != null && tp.Count > 0)
                {
                    tp.ForEach(a => {
                        line.Add(a.body);
                    });
                }
                else
                {
                    // A null lines value means no complete route exists. Callers check for null or
                    // for an empty line.
                    uic.lines = null;
                    return;
                }

            }
        }
        uic.lines.Add(line);
    }


    /// <summary>
    /// 被选中的地块
    /// </summary>
    /// <param name="f">选中的单位</param>
    public void SelectedGround(Floor f)
    {
        // Only an empty floor during 放置 gets a preview. A previous preview floor still marked Body
        // is set back to Empty first, so at most one preview exists.
        if (f.elementCategory == Floor.FloorCategory.Empty && this.gs == GemstoneController.GameState.放置 )
        {
            //如果选中的小格子是正方体格子
            if (groundCurrent != null && groundCurrent.elementCategory == Floor.FloorCategory.Body)
            {
                groundCurrent.StateChange((int)Floor.FloorCategory.Empty);
            }
            groundCurrent = f;
            f.StateChange((int)Floor.FloorCategory.Body);
            // A marker is created once per floor, kept in groundDisplays and reactivated on later
            // selections.
            if (f.selectDisplayObject == null)
            {
                var gsp = Instantiate(gridSelection, f.transform.position, Quaternion.identity);
                gsp.transform.SetParent(f.transform);
                f.selectDisplayObject = gsp;
                groundDisplays.Add(gsp);
            }
            else
            {
                f.selectDisplayObject.SetActive(true);
            }

        }
        else
        {
            // Outside placement, or on a non-empty floor, the floor is only recorded as current.
            groundCurrent = f;
        }


    }



    public void RandomGem()
    {
        // Roll from 1 to 100, used only by the boosted branch below.
        var liftRoll = UnityEngine.Random.Range(1, 101);



        var userData = GlobalManager.getUserData();
        // While a boost is pending, the current gold is written into saved progress.
        if (increaseProbability.x > 0)
        {
            userData.progress.goldNumber = gc.goldCoin;
            GlobalManager.saveUserData(userData);
        }

        // First wave with the IndependenceDay talent, and only if talentsAdd has at least 20
        // entries. A talent value of 1 gives grade 1, 2 gives grade 1 or 2, and anything else
        // gives grade 1 to 3.
        if (userData.talentsAdd.Length >= 20 && userData.talentsAdd[(int)GeniusType.IndependenceDay] != 0 && this.wave == 1)
        {

            //第一波独立日，抽 1~3  绿品的随机宝石
            this.gemType = (int)GemType.Random;

            int random = 0;
            if (userData.talentsAdd[(int)GeniusType.IndependenceDay] == 1)
            {
                random = 1;
            }
            else if (userData.talentsAdd[(int)GeniusType.IndependenceDay] == 2)
            {
                random = UnityEngine.Random.Range(1, 3);// 抽1~2
            }
            else
            {
                random = UnityEngine.Random.Range(1, 4);// 抽1~3
            }

            this.gemGrade = random;
        }
        else if (increaseProbability.x > 0 && increaseProbability.z >= liftRoll && userData.gemNumber.Count <= ReadGemstoneProgressID)
        {
            this.uic.DisplayTips(GameData.getText("144"), 0f);
            this.gemType = (int)increaseProbability.x;
            this.gemGrade = (int)increaseProbability.y;
            increaseProbability = new Vector3(0, 0, 0);
            this.uic.liftingProbabilityDisplay.gameObject.SetActive(false);
        }
        else
        {
            // This talent value is treated as a fraction. For example, 0.25 means talent rolls of
            // 1 to 25 give a random-type gem of weighted grade.
            if (userData.talentsAdd[(int)GeniusType.MaterialIsland] != 0)
            {
                int talentRoll = UnityEngine.Random.Range(1, 100 + 1);
                if (talentRoll <= userData.talentsAdd[(int)GeniusType.MaterialIsland] * 100)
                {
                    this.gemType = (int)GemType.Random;
                    //随机状态下用概率提品质判断

                    var gemgradecount = 0;
                    var gemprobability = 0;
                    var gemgradelevel = 0;
                    // Grade weights come from the quality level shown in the info panel.
                    gemProbability = GameData.getSingleData<QualityData>(this.uic.infor.gemGradeLevel).Probability;
                    //计算总率
                    for (int j = 0; j < gemProbability.Length; j++)
                    {
                        gemgradecount = gemgradecount + gemProbability[j];
                    }
                    //随机数
                    var quality = UnityEngine.Random.Range(1, gemgradecount + 1);

                    // Cumulative pick. With weights {50, 30, 20} the total is 100. A draw of 65
                    // passes 50 and stops at 80, which gives grade 2.
                    for (int j = 0; j < gemProbability.Length; j++)
                    {
                        gemprobability = gemprobability + gemProbability[j];
                        gemgradelevel++;
                        if (gemprobability >= quality)
                        {
                            this.gemGrade = gemgradelevel;
                            break;
                        }
                    }

                    if (increaseProbability.x > 0)
                    {
                        increaseProbability = new Vector3(0, 0, 0);
                        this.uic.liftingProbabilityDisplay.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // Fallback: a normal random type and weighted grade.
                    RandomGemstonesID();
                }             
            }
            else
            {
                RandomGemstonesID();
            }

        }


    }



    //随机宝石效果
    public void RandomGemstonesID()
    {
        // The type is uniform from 1 to 8, since the integer Range excludes its upper bound, and
        // the grade uses the same cumulative pick as RandomGem.
        this.gemType = UnityEngine.Random.Range(1, 9);

        var gemgradecount = 0;
        var gemprobability = 0;
        var gemgradelevel = 0;
        gemProbability = GameData.getSingleData<QualityData>(this.uic.infor.gemGradeLevel).Probability;
        //计算总率
        for (int j = 0; j < gemProbability.Length; j++)
        {
            gemgradecount = gemgradecount + gemProbability[j];
        }
        //随机数
        var quality = UnityEngine.Random.Range(1, gemgradecount + 1);

        for (int j = 0; j < gemProbability.Length; j++)
        {
            gemprobability = gemprobability + gemProbability[j];
            gemgradelevel++;
            if (gemprobability >= quality)
            {
                //随机种类指定品质
                this.gemGrade = gemgradelevel;

                // If the draw happens to match the pending boost's type and grade, the boost
                // message is shown.
                if (increaseProbability.x > 0 && increaseProbability.x == this.gemType && increaseProbability.y == gemgradelevel)
                {
                    this.uic.DisplayTips(GameData.getText("144"), 0f);
                    increaseProbability = new Vector3(0, 0, 0);
                    this.uic.liftingProbabilityDisplay.gameObject.SetActive(false);
                }
                break;
            }
        }
        // Any pending boost is dropped after one draw, whether it matched or not.
        if (increaseProbability.x > 0)
        {
            increaseProbability = new Vector3(0, 0, 0);
            this.uic.liftingProbabilityDisplay.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 生成怪物
    /// </summary>
    public void RandomEnm()
    {
        // Base stats are chosen first, and getMonsterModel then scales them for the wave.
        // uic.lines must hold at least one line for the route.
        getNextMonster();
        getMonsterModel(enmNumber, (int)enmClass, enmBoss,enmSpeed);

        resultPath = uic.lines[0];

    }

    /// <summary>
    /// 查看生物种类
    /// </summary>
    public void MonsterSpecies(int wave)
    {
        // Every fourth wave flies. Its prefab index is (wave / 4 - 1) mod the flier count, so
        // waves 4 and 8 use fliers 0 and 1.
        if (wave >= 4 && wave % 4 == 0)
        {
            enmClass = MoveCategory.Fly;
            enemyFlyCurrentID = (wave / 4 - 1) % enmF.Count;
            currentEnemyID = enmF[enemyFlyCurrentID].GetComponent<Enemy>().enemyNameID;
        }
        else
        {
            enmClass = MoveCategory.Land;
            // The index counts earlier land waves. Wave 1 gives 1 - 1 = 0, wave 5 gives 5 - 2 = 3
            // (after waves 1, 2 and 3), and wave 9 gives 9 - 3 = 6.
            enemyLanCurrentID = (wave - (wave / 4 + 1)) % enmG.Count;
            currentEnemyID = enmG[enemyLanCurrentID].GetComponent<Enemy>().enemyNameID;
        }


        if (wave == 5)
        {

        }
        else
        if ((wave - 5) % 10 == 0)
        {
            enmBoss = true;

            //偶数波Boss是飞移动怪物，类型是随机数量是1
            if (((wave - 5) / 10) % 2 == 0)
            {

                if (enmClass == MoveCategory.Land)
                {
                    //避免重复
                    enemyFlyCurrentID = ((wave - 1) / 4 - 1) % enmF.Count;
                    currentEnemyID = enmF[enemyFlyCurrentID].GetComponent<Enemy>().enemyNameID;
                }

                enmClass = MoveCategory.Fly;
                enmNumber = 1;
                return;
            }

            enmClass = MoveCategory.Land;
            enmNumber = 1;
        }
    }

    /// <summary>
    /// 产生下一波怪物
    /// </summary>
    void getNextMonster()
    {
        // The boss flag is cleared first, because MonsterSpecies only ever sets it.
        enmBoss = false;
        MonsterSpecies(wave);

        int diffNum = 3;
        // Range(0, 4) gives 0 to 3, so a normal wave has 18, 16, 14 or 12 enemies.
        int waveSize = 15 + diffNum - 2 * UnityEngine.Random.Range(0, diffNum + 1);

        if (!enmBoss)
        {
            enmNumber = waveSize;
            enmNumberRecord = waveSize;
        }
        else
        {
            enmNumber = 1;
            enmNumberRecord = 1;
        }


        // Base speed from 50 to 300 inclusive.
        enmSpeed = UnityEngine.Random.Range(0, 250 + 1) + 50;
    }


    //新建怪物模型,引擎对象实例
    void getMonsterModel(int monsterCount, int monsterMoveCategory, bool monsterBossCategory, int monsterMoveSpeed)
    {
        int diffSpeed = 0;
        float lifeCoeff = 0f;
        // Health coefficient. For wave 6 it is 6 / 1.5 + 1 = 5; from wave 50 it grows by 8% per
        // wave, starting at 34.
        if (wave < 50)
        {
            lifeCoeff =  wave / 1.5f + 1;
        }
        else
        {
            lifeCoeff = 34 * Mathf.Pow(1.08f,wave - 50);
        }

        if (!monsterBossCategory)
        {
            // Normal enemies gain armor only from wave 30 (wave 35 gives 5) and share the attack
            // across the wave. A boss gets (wave / 10 - 1) * 8 armor, which is 8 at wave 25.
            enmArmor = wave < 30 ? 0 : wave - 30;
            enmAttack = (int)(lifeCoeff * 15 / monsterCount);
            diffSpeed = 5;
        }
        else
        {
            enmArmor = (wave/10-1) * 8;
            enmAttack = (int)(lifeCoeff * 4);
            diffSpeed = 5;
        }


        //计算修改以后的移动速度
        var moveSpeed = wave < 40 ? monsterMoveSpeed : (diffSpeed * (wave - 40) + monsterMoveSpeed);

        var diffratio = wave < 40 ? 100 : (diffSpeed * (wave - 40) + 100);

        // Trace for land wave 5 with speed 100 and 14 enemies: the base value is 135, oldHp is
        // 121.5, baseHp is 15 * 121.5 * 100 / 100 = 1822.5, and the cast then integer division
        // give 1822 / 14 = 130.
        var oldHp = getMonsterLifeSingleValue() * 0.9f;
        var baseHp = 15 * oldHp * ((float)diffratio / (float)moveSpeed);
        if (monsterMoveCategory == (int)MoveCategory.Land)
        {
            enmHp = (long)baseHp / monsterCount;
        }
        else
        {
            if (monsterBossCategory)
            {
                // Flying bosses divide further. At wave 25 the divisor is 9 + 2 + 1 = 12.
                enmHp = (long)baseHp / monsterCount / (getFlyLifeRate() + wave / 10 + 1);
            }
            else
            {
                enmHp = (long)baseHp / monsterCount / getFlyLifeRate();
            }
        }


        enmSpeed = moveSpeed;
        // Total gold per wave is split across its enemies. Wave 5 with 14 enemies gives (3 + 1 *
        // 2) * 15 / 14 = 5 each; from wave 40 the total is 300.
        enmGold = wave < 40 ? (3 + (wave - 1) / 4 * 2) * 15 / monsterCount : 300 / monsterCount;
    }

    /// <summary>
    /// 获得怪物生命单一值
    /// </summary>
    public long getMonsterLifeSingleValue()
    {
        // Piecewise health base by wave band. Examples: wave 5 gives 135, wave 10 gives 500, wave
        // 20 gives 6000, wave 45 gives 2,100,000, and wave 50 gives 3.1 million, which then grows
        // 8% per wave.
        if (wave < 10)
        {
            return (int)(5 * Mathf.Pow(wave, 2)) + 10;
        }
        else if (wave >= 10 && wave < 20)
        {
            return (int)(55 * Mathf.Pow((wave - 10), 2)) + 500;
        }
        else if (wave >= 20 && wave < 30)
        {
            return (int)(3940 * Mathf.Pow((wave - 20), 2)) + 6000;
        }
        else if (wave >= 30 && wave < 40)
        {
            return (int)(7000 * Mathf.Pow((wave - 30), 2)) + 400000;
        }
        else if (wave >= 40 && wave < 50)
        {
            return (wave - 40) * 200000 + 1100000;
        }
        return (long)(3.1e6f * Mathf.Pow(1.08f,(wave - 50)));
    }

    public int getFlyLifeRate()
    {
        // Health divisor for normal flying enemies, fixed within each band of ten waves.
        if (wave < 10)
        {
            return 1;
        }
        else if (wave >= 10 && wave < 20)
        {
            return 2;
        }
        else if (wave >= 20 && wave < 30)
        {
            return 9;
        }
        else if (wave >= 30 && wave < 40)
        {
            return 11;
        }
        else if (wave >= 40 && wave < 50)
        {
            return 17;
        }
        return 22;
    }

    /// <summary>
    /// 修改宝石的属性状态
    /// </summary>
    public void ModifyGemstoneStatus()
    {

    }

    /// <summary>
    /// 筛选地图，获得宝石路线的通路
    /// </summary>
    public void ScreeningGrid()
    {

        // Rebuilds the row and column index of the floors and collects the turning points in ID
        // order.
        gstArray = new Floor[(int)cg.numberGrids.y, (int)cg.numberGrids.x];
        foreach (var f in this.gst) 
        {
            gstArray[f.row, f.column] = f;
            //在这个地方进行第一次json的data转FGF的data的角色元素转换
            if (f.elementCategory == Floor.FloorCategory.Turning)
            {      //生成转折点，进行补全
                // A turning point with ID 1 goes to turningset[0] and turningPointSet[1]; index 0
                // of turningPointSet is left as it was.
                turningset[f.turningPointID-1] = f;
                turningPointSet[f.turningPointID] = f.transform;
            }
        }
        // Appends, so turningPoint must start empty; RestoreData clears it between runs.
        for (var i=0;i< turningset.Count; i++)
        {
            turningPoint.Add(turningset[i].elemt);
           
        }
    }


    /// <summary>
    /// 储存地图
    /// </summary>
    public void StorageGrid()
    {

        // Load-time version of ScreeningGrid. It skips gstArray and sets each turning point's
        // element category to Nothing.
        foreach (var f in this.gst)
        {
            if (f.elementCategory == Floor.FloorCategory.Turning)
            {      //生成转折点，进行补全
                turningset[f.turningPointID-1] = f;
                turningPointSet[f.turningPointID] = f.transform;
                f.elemt.elementCategory = ElementCategory.Nothing;
            }
        }
        for (var i = 0; i < turningset.Count; i++)
        {
            turningPoint.Add(turningset[i].elemt);
        }
    }



    /// <summary>
    /// 测试用具  按ID生成宝石
    /// </summary>
    public void TestCreateGems(Text t)
    {
        // int.Parse throws on text that is not a number. The gem goes straight into
        // totalSumgemstone, followed by a full refresh.
        var id = int.Parse(t.text);
        var gem = LocationGeneratesGemstones(id, groundCurrent);
        gc.totalSumgemstone.Add(gem);
        GemRefreshInformation();
    }

    /// <summary>
    /// 测试用具  按ID刷出怪
    /// </summary>
    public void TestCreateEnms(int ID, Text hpText)
    {
        var hpCount = int.Parse(hpText.text);


        // Debug spawn using a land prefab picked by ID. It uses the fixed stats below rather than
        // the wave settings, and switches gs to 出怪中.
        var monster = Instantiate(enmG[ID], turningPointSet[0].transform.position, Quaternion.identity).GetComponent<Enemy>();
        var hpBar = Instantiate(enemyHpPar);

        hpBar.transform.parent = this.enemyUIPoint.transform;

        monster.hp = hpBar;
        monster.gc = this;
        hpBar.GetComponent<EnemyHpSlider>().enemy = monster;
        hpBar.GetComponent<EnemyHpSlider>().uic = this.uic;

        monster.route = turningset;

        monster.CampCategory = CampCategory.Enemy;
        monster.UnitIsBoss = this.enmBoss;
        // spawnTimer is reset to 0 at the end of this method, so after a previous call this branch
        // chooses Fly.
        if (spawnTimer % (2) == 0)
        {
            monster.MoveCategory = MoveCategory.Fly;
        }
        else
        {
            monster.MoveCategory = MoveCategory.Land;
        }
        monster.Life = hpCount;
        monster.LifeBase = hpCount;
        monster.MoveSpeed = 100;
        monster.MoveSpeedBase = 50;
        monster.AttackForce = 10;
        monster.gold = 10;
        monster.Defense = 10;
        monster.DefenseBase = 10;
        enmNumber--;
        this.enemySet.Add(monster);
        spawnTimer = 0f;
        spawnDelay = 0f;
        this.gs = GemstoneController.GameState.出怪中;
    }

    /// <summary>
    /// 摆放宝石
    /// </summary>
    public void CreateGem()
    {
        // Does nothing once the allowance is used; the button and message are refreshed anyway.
        if (numberStones > 0)
        {
            // On a reloaded round the saved IDs replay in order, so the same gems return. A result
            // of 0 means none are left.
            var gemID = ReadGemstoneProgress();
            //通过读取来修正其宝石ID
            if (gemID == 0)
            {
                // A new gem's ID comes from the type and grade drawn earlier and is saved, so a
                // reload reproduces it.
                gemID = GameData.getAllData<GemData>().FirstOrDefault(a => a.level == this.gemGrade && a.GemCategoryDataID == this.gemType).ID;
                ProgressGemstonePreservation(gemID);
            }
            var gem = LocationGeneratesGemstones(gemID, groundCurrent);
            gc.gemstone.Add(gem);
            numberStones--;

            // Arrows are redrawn along the current path after each placement.
            GuidancePreset(uic.lines[0]);
        }
        // The reset button is shown once at least one gem has been placed this round.
        if (gc.numberStonesBase - numberStones == 0)
        {
            uic.resetButton.gameObject.SetActive(false);
        }
        else
        {
            uic.resetButton.gameObject.SetActive(true);
        }
        // Example: with an allowance of 5 and 3 left, the message ends in "2/5".
        uic.MessageDisplay(GameData.getText("147") + " " + (gc.numberStonesBase - numberStones) + "/" + gc.numberStonesBase);
    }



    /// <summary>
    /// 特定地块生成宝石
    /// </summary>
    /// <param name="gemID">摆放方块</param>
    /// <param name="place">那块土地</param>
    public Gemstone LocationGeneratesGemstones(int gemID, Floor place)
    {
        // A nonzero ID creates a gem. Its prefab comes from GetGemModelID(gemID, 2) and its star
        // class from GetGemModelID(gemID, 1), and it gets a label and the user's attack mode.
        if (gemID != 0)
        {
            GameObject obj = null;

            obj = Instantiate(gem[(int)GlobalManager.GetGemModelID(gemID, 2)], place.transform.position, basicAngle);
            if (obj != null)
            {
                var g = obj.GetComponent<Gemstone>();
                if (g != null)
                {
                    g.gc = this;
                    g.SetData(gemID);

                    if (g.animator != null)
                    {
                        g.animator.transform.localScale = Vector3.one * GemGetScaling(g);
                    }
                    g.floor = place;

                    //判断形状
                    g.starClassID = (int)GlobalManager.GetGemModelID(gemID, 1);
                    this.EstablishGemName(g);

                    //赋予攻击方式
                    var userData = GlobalManager.getUserData();
                    // The attack mode comes from the user's setting; ReadProgress then overwrites
                    // it with the saved mode.
                    g.gemAttackMode = (GemAttackMode)userData.AllAttackMode;
                }

                // The gem is parented to its floor and recorded on it, and the floor is marked
                // Gem.
                obj.transform.SetParent(place.transform);
                place.gem = obj;
                place.StateChange((int)Floor.FloorCategory.Gem);
                
                g.SceneInceaseAttack();

                return g;
            }
            return null;
        }

        // ID 0 places the user's chosen stone, marks the floor Stone and returns null.
        var user = GlobalManager.getUserData();
        var stones = Instantiate(stone[user.ChooseStone - 1], place.transform.position, basicAngle);
        stoneAggregate.Add(stones);
        stones.transform.SetParent(place.transform);
        place.StateChange((int)Floor.FloorCategory.Stone);
        place.gem = stones;
        return null;
    }

    /// <summary>
    /// Named gems read the scale table at level - 1 and unnamed gems at level + 5. Level 1
    /// therefore uses index 0 or 6, so the table needs entries past index level + 5.
    /// </summary>
    public float GemGetScaling(Gemstone gem)
    {
        //判断是否有名字并赋予大小
        if (gem.Code != null)
        {
            return Consts.GEM_SCALE_UP_RATIOS[gem.level - 1];
        }
        else
        {
            return Consts.GEM_SCALE_UP_RATIOS[gem.level + 5];
        }
    }



    /// <summary>
    /// 宝石刷新全部信息，其中内嵌合成检测，当铺设宝石和怪物死亡的时候
    /// </summary>
    public void GemRefreshInformation()
    {
        // EraseStatus must come first, since RetainGem and GlobalSupersynthesis add to hints that
        // would otherwise accumulate.
        EraseStatus(totalSumgemstone);
        UpgradeGem(totalSumgemstone);
        RetainGem(totalSumgemstone);
        GlobalSupersynthesis();

        //如果购买了系列套装的话
        if (GlobalManager.getUserData().ISBuyingSeries == 1 && GlobalManager.talentUsageStatus == false)
        {
            this.RefreshSeriesAddition(this.totalSumgemstone);
        }
    }

    public void CloseGroundDisplay(bool isForce)
    {
        // A forced close hides every marker. Otherwise only markers on floors without a gem are
        // hidden. Each marker's parent is its floor, as set in SelectedGround.
        foreach (var gridDisplay in this.groundDisplays)
        {
            if (isForce)
            {
                gridDisplay.gameObject.SetActive(false);
            }
            else
            {
                if (gridDisplay.transform.parent.GetComponent<Floor>().gem == null)
                {
                    gridDisplay.gameObject.SetActive(false);
                }
            }
        }
    }


    /// <summary>
    /// 清除已有的信息
    /// </summary>
    public void EraseStatus(List<Gemstone> store)
    {
        // Clears every merge flag, group and super-synthesis entry and hides the merge display, so
        // the checks that follow start from nothing.
        for (var i = 0; i < store.Count; i++)
        {
            store[i].isSynthesis = false;
            store[i].symthesisGrout.Clear();
            store[i].isUpgrade = false;
            store[i].isSuperUpgrade = false;
            store[i].CompositeDisplay(false);
            store[i].isSupersynthesis = false;
            store[i].supersynthesis = null;
        }
    }



    /// <summary>
    /// 刷新宝石状态
    /// </summary>
    public void RefreshGemstoneStatus(int ISBuyingSlates)
    {
        // Does nothing during placement. An exception in the refresh is reported, and the flags
        // are left as far as it got.
        try
        {
            // Works on this round's gems (gemstone), while GlobalSupersynthesis reads
            // totalSumgemstone. Slate recipes are checked only when ISBuyingSlates is 1.
            if (gc.gs != GameState.放置)
            {
                EraseStatus(gc.gemstone);
                //刷新宝石的合并状态
                CalculateLevelUp(gc.gemstone);
                RetainGem(gc.gemstone);
                GlobalSupersynthesis();

                if (ISBuyingSlates == 1)
                {
                    SyntheticSlate(gc.gemstone);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }


    }



    /// <summary>
    /// 计算宝石等级提供的进阶提升对象
    /// </summary>
    public static void CalculateLevelUp(List<Gemstone> store)
    {


        // Counts gems sharing this gem's ID, itself included, ignoring the Random type. Two or
        // three copies mark an upgrade to level + 1; four or more also mark a super upgrade to
        // level + 2. A single copy keeps the flags EraseStatus cleared.
        for (var i = 0; i < store.Count; i++)
        {
            var gem = store[i];


            //统计相同ID的宝石，计算0级星形直接生成1级宝石的规律
            var gemcount = 0;
            foreach(var gg in store)
            {
                //如果不是随机宝石
                if(gem != null && gg !=null && gem.ID == gg.ID && gem.GemCategoryDataID != (int)GemType.Random)
                {
                    gemcount++;
                }
            }

            if(gemcount == 2 || gemcount == 3)
            {
                gem.isUpgrade = true;

                //找到对应的进阶宝石
                var next = GameData.getAllData<GemData>().FirstOrDefault(a => a.level == gem.level + 1 && a.GemCategoryDataID == gem.GemCategoryDataID);

                // If no GemData exists at the next level, upgradeID keeps its previous value.
                if (next != null)
                {
                    gem.upgradeID = next.ID;
                }
            }
            else if(gemcount >=4)
            {
                //一级合成
                gem.isUpgrade = true;
                //找到对应的进阶宝石
                var next = GameData.getAllData<GemData>().FirstOrDefault(a => a.level == gem.level + 1 && a.GemCategoryDataID == gem.GemCategoryDataID);

                if (next != null)
                {
                    gem.upgradeID = next.ID;
                }

                //二级超合成
                gem.isSuperUpgrade = true;
                // A target level of 7 maps to the fixed ID 73 instead of a lookup.
                var level = gem.level + 2;
                if(level == 7)
                {
                    gem.superUpgradeID = 73;
                }else
                gem.superUpgradeID = GameData.getAllData<GemData>().FirstOrDefault(a => a.level == level && a.GemCategoryDataID == gem.GemCategoryDataID).ID;
            }
        }
    }


    /// <summary>
    /// 合成提示
    /// </summary>
    public void UpgradeGem(List<Gemstone> combines)
    {
            // Gems with a levelUp value and star class 0 are marked for evolution to that ID.
            foreach (var f in combines)
            {
                if (f.levelUp != 0 && f.starClassID == 0)
                {
                    f.isEvolution = true;
                    f.EvolutionID = f.levelUp;
                }
            }
    }



    /// <summary>
    /// 保留宝石状态
    /// </summary>
    public void RetainGem(List<Gemstone> combines)
    {
        // For each basic recipe, all part IDs must be present among star class 0 gems. Example:
        // parts {A, B, C} with gems A, B, C and a second B. Every gem with a part ID then gets a
        // group made of itself plus the first gem found for each other part, so both B gems
        // receive a hint.
        List<TowerRecipeData> towerRecipes = GameData.getAllData<TowerRecipeData>();
        towerIds = new List<int>();

        foreach (var towerRec in towerRecipes)
        {
            if (towerRec.syntheticConditions == (int)TowerSynthesisType.Basic)
            {
                towerIds.Clear();
                foreach (var gem in combines)
                {
                    // Star class filter applies only to this presence check; the group building
                    // below accepts any star class.
                    if (towerRec.partsMainID.Contains(gem.ID) && !towerIds.Contains(gem.ID) && gem.starClassID == 0)
                    {
                        towerIds.Add(gem.ID);
                    }
                }
                // Equal counts mean every part ID was found, since the list holds distinct IDs.
                if (towerIds.Count == towerRec.partsMainID.Length)  //每条直线必须只取一次 值
                {
                    foreach (var gem in combines)
                    {
                        if (towerRec.partsMainID.Contains(gem.ID))
                        {
                            CombineGem combineGem = new CombineGem();
                            List<Gemstone> getCombine = new List<Gemstone>();
                            towerIds.Clear();
                            getCombine.Add(gem);
                            towerIds.Add(gem.ID);
                            foreach (var gemCombine in combines)
                            {
                                if (!(towerIds.Contains(gemCombine.ID)) && towerRec.partsMainID.Contains(gemCombine.ID))
                                {
                                    getCombine.Add(gemCombine);
                                    towerIds.Add(gemCombine.ID);
                                }
                            }
                            gem.isSynthesis = true;
                            gem.CompositeDisplay(true);
                            combineGem.CombineGemID = towerRec.GemDataID;
                            combineGem.CombineNeedGems = getCombine;
                            gem.symthesisGrout.Add(combineGem);
                        }
                    }
                }

            }

        }
    }



    /// <summary>
    /// 是否生成辅助值的合成提示
    /// </summary>
    public void SyntheticSlate(List<Gemstone> combines)
    {
        // Assisted recipes. It reuses towerIds, which RetainGem creates, so RetainGem has to have
        // run before this.
        List<TowerRecipeData> towerRecipes = GameData.getAllData<TowerRecipeData>();
        List<int> IDs = new List<int>();
        foreach (var gem in combines)
        {
            IDs.Add(gem.ID);
        }
        foreach (var towerRec in towerRecipes)
        {
            if (towerRec.syntheticConditions == (int)TowerSynthesisType.Assisted)
            {
                this.towerIds.Clear();
                foreach (int ID in IDs)
                {
                    if (towerRec.partsMainID.Contains(ID) && !towerIds.Contains(ID))
                    {
                        towerIds.Add(ID);
                    }
                }

                if (towerIds.Count == towerRec.partsMainID.Length)  //每条直线必须只取一次 值
                {
                    // With assistedSynthesis 0, groups are built exactly as in RetainGem.
                    if (towerRec.assistedSynthesis == 0)  // 如果不需要辅助才能合成
                    {
                        foreach (var gem in combines)
                        {
                            if (towerRec.partsMainID.Contains(gem.ID))
                            {
                                CombineGem combineGem = new CombineGem();
                                List<Gemstone> getCombine = new List<Gemstone>();
                                towerIds.Clear();
                                getCombine.Add(gem);
                                towerIds.Add(gem.ID);
                                foreach (var gemCombine in combines)
                                {
                                    if (!(towerIds.Contains(gemCombine.ID)) && towerRec.partsMainID.Contains(gemCombine.ID))
                                    {
                                        getCombine.Add(gemCombine);
                                        towerIds.Add(gemCombine.ID);
                                    }
                                }
                                gem.isSynthesis = true;
                                gem.CompositeDisplay(true);
                                combineGem.CombineGemID = towerRec.GemDataID;
                                combineGem.CombineNeedGems = getCombine;
                                gem.symthesisGrout.Add(combineGem);
                            }
                        }
                    }
                    else
                    {
                        // Otherwise at least one auxiliary part must be present.
                        auxiliaryIds.Clear();
                        foreach (var auxiliaryId in towerRec.partsAuxiliaryID)
                        {
                            if (IDs.Contains(auxiliaryId) && !(auxiliaryIds.Contains(auxiliaryId)))
                            {
                                auxiliaryIds.Add(auxiliaryId);
                            }
                        }

                        if (auxiliaryIds.Count != 0)
                        {
                            foreach (var gem in combines)
                            {
                                //查询相同
                                if (towerRec.partsMainID.Contains(gem.ID))
                                {
                                    CombineGem combineGem = new CombineGem();
                                    List<Gemstone> getCombine = new List<Gemstone>();
                                    towerIds.Clear();
                                    getCombine.Add(gem);
                                    towerIds.Add(gem.ID);
                                    // auxiliaryCount starts at StatusType.Off and is incremented
                                    // after the first auxiliary gem is added, so each group gets
                                    // at most one auxiliary.
                                    auxiliaryCount = (int)StatusType.Off;
                                    foreach (var gemCombine in combines)
                                    {


                                        if (!(towerIds.Contains(gemCombine.ID)) && towerRec.partsMainID.Contains(gemCombine.ID))
                                        {
                                            getCombine.Add(gemCombine);
                                            towerIds.Add(gemCombine.ID);
                                        }

                                        if (!(towerIds.Contains(gemCombine.ID)) && towerRec.partsAuxiliaryID.Contains(gemCombine.ID) && auxiliaryCount == (int)StatusType.Off)
                                        {
                                            getCombine.Add(gemCombine);
                                            towerIds.Add(gemCombine.ID);
                                            auxiliaryCount++;
                                        }

                                    }
                                    gem.isSynthesis = true;
                                    gem.CompositeDisplay(true);
                                    combineGem.CombineGemID = towerRec.GemDataID;
                                    combineGem.CombineNeedGems = getCombine;
                                    gem.symthesisGrout.Add(combineGem);
                                }

                                //查询主副
                                if (towerRec.partsAuxiliaryID.Contains(gem.ID))
                                {
                                    CombineGem combineGem = new CombineGem();
                                    List<Gemstone> getCombine = new List<Gemstone>();
                                    towerIds.Clear();
                                    getCombine.Add(gem);
                                    towerIds.Add(gem.ID);
                                    auxiliaryCount = (int)StatusType.Off;
                                    foreach (var gemCombine in combines)
                                    {

                                        if (!(towerIds.Contains(gemCombine.ID)) && towerRec.partsMainID.Contains(gemCombine.ID))
                                        {
                                            getCombine.Add(gemCombine);
                                            towerIds.Add(gemCombine.ID);
                                        }

                                        if (!(towerIds.Contains(gemCombine.ID)) && towerRec.partsMainID.Contains(gemCombine.ID) && auxiliaryCount == (int)StatusType.Off && gemCombine.ID == gem.ID)
                                        {
                                            getCombine.Add(gemCombine);
                                            towerIds.Add(gemCombine.ID);
                                            auxiliaryCount++;
                                        }

                                    }
                                    gem.isSynthesis = true;
                                    gem.CompositeDisplay(true);
                                    combineGem.CombineGemID = towerRec.GemDataID;
                                    combineGem.CombineNeedGems = getCombine;
                                    gem.symthesisGrout.Add(combineGem);
                                }
                            }
                        }
                    }


                }

            }

        }
    }



    /// <summary>
    /// 全局超合成
    /// </summary>
    public void GlobalSupersynthesis()
    {
        // For every gem, looks for one other gem with the same ID whose star class is not 3. pair
        // already holds the gem itself, so the Contains check prevents it from pairing with
        // itself. A pair of two gets a super-synthesis entry.
        List<Gemstone> pair = new List<Gemstone>();
        foreach (var gem in this.totalSumgemstone)
        {
            pair.Clear();
            pair.Add(gem);

            foreach (var other in this.totalSumgemstone)
            {
                if (pair.Count >= 2)
                {
                    break;
                }

                //自身ID值的宝石，星形为3级的除外
                if(gem.ID == other.ID && other.starClassID != 3)
                {
                    if(!pair.Contains(other))
                    {
                    pair.Add(other);
                    }
                }
            }
       
            if (pair.Count == 2)
            {
                SupersynthesisAssignment(gem, pair);
            }
        }
    }

    /// <summary>
    /// 超合成赋值
    /// </summary>
    void SupersynthesisAssignment(Gemstone gemstone,List<Gemstone> gemstones)
    {
        // The result ID is a base ID plus a constant. Star class 0 uses the gem's own ID; classes
        // 1 and 2 use GetGemModelID(ID, 2). The constant is the A or B variant depending on
        // whether that base is at most 85. Other star classes are left unchanged.
        switch (gemstone.starClassID)
        {
            case 0:
                if (gemstone.ID <= 85)
                {
                    gemstone.isSupersynthesis = true;
                    CombineGem cg = new CombineGem();
                    cg.CombineGemID = gemstone.ID + Consts.ONE_STAR_DIFFERENCE_A;
                    gemstones.ForEach(i => {
                        cg.CombineNeedGems.Add(i);
                    });
                    gemstone.supersynthesis = cg;
                }
                else
                {
                    gemstone.isSupersynthesis = true;
                    CombineGem cg = new CombineGem();
                    cg.CombineGemID = gemstone.ID + Consts.ONE_STAR_DIFFERENCE_B;
                    gemstones.ForEach(i => {
                        cg.CombineNeedGems.Add(i);
                    });
                    gemstone.supersynthesis = cg;
                }
                break;
            case 1:
                if (GlobalManager.GetGemModelID(gemstone.ID, 2) <= 85)
                {
                    gemstone.isSupersynthesis = true;
                    CombineGem cg = new CombineGem();
                    cg.CombineGemID = (int)GlobalManager.GetGemModelID(gemstone.ID, 2) + Consts.TWO_STAR_DIFFERENCE_A;
                    gemstones.ForEach(i => {
                        cg.CombineNeedGems.Add(i);
                    });
                    gemstone.supersynthesis = cg;
                }
                else
                {
                    gemstone.isSupersynthesis = true;
                    CombineGem cg = new CombineGem();
                    cg.CombineGemID = (int)GlobalManager.GetGemModelID(gemstone.ID, 2) + Consts.TWO_STAR_DIFFERENCE_B;
                    gemstones.ForEach(i => {
                        cg.CombineNeedGems.Add(i);
                    });
                    gemstone.supersynthesis = cg;
                }
                break;
            case 2:
                if (GlobalManager.GetGemModelID(gemstone.ID, 2) <= 85)
                {
                    gemstone.isSupersynthesis = true;
                    CombineGem cg = new CombineGem();
                    cg.CombineGemID = (int)GlobalManager.GetGemModelID(gemstone.ID, 2) + Consts.THREE_STAR_DIFFERENCE_A;
                    gemstones.ForEach(i => {
                        cg.CombineNeedGems.Add(i);
                    });
                    gemstone.supersynthesis = cg;
                }
                else
                {
                    gemstone.isSupersynthesis = true;
                    CombineGem cg = new CombineGem();
                    cg.CombineGemID = (int)GlobalManager.GetGemModelID(gemstone.ID, 2) + Consts.THREE_STAR_DIFFERENCE_B;
                    gemstones.ForEach(i => {
                        cg.CombineNeedGems.Add(i);
                    });
                    gemstone.supersynthesis = cg;
                }
                break;
            default:
                break;
        }
    }





    /// <summary>
    /// 增加值的合成信息
    /// </summary>
    public Gemstone AddingSyntheticAIDS(List<Gemstone> gems,int[] towIds,int towid)
    {
        // With a non-null towIds, returns the first gem whose ID is in the towerIds field, not in
        // the array passed in. Otherwise it returns the first gem with ID towid, or null.
        if(towIds!=null)
        foreach(var gem in gems)
        {
                if(this.towerIds.Contains(gem.ID))
                {
                    return gem;
                }
        }


        if(towid!=0)
        foreach (var gem in gems)
        {
            if (gem.ID == towid)
            {
                return gem;
            }
        }

        return null;
    }


    /// <summary>
    /// 辅助合成判定 一个合成只能有一个辅助 towIds生成的宝石需要的辅助
    /// </summary>
    public bool CompositionAssistedJudgment(List<int> gemIds,int[] towIds)
    {

        // True as soon as any ID in towIds appears in gemIds; false for an empty array.
        foreach (var id in towIds)
        {
            if (gemIds.Contains(id))
            {
                return true;
            }

        }
        return false;
    }


    /// <summary>
    /// 刷新怪物，生成怪物，依照当前生成怪物类型生成怪物
    /// </summary>
    public void CreateMonster()
    {
        // A new wait from 0.5 to 1.5 seconds is drawn every frame, so a spawn may occur after 0.5
        // seconds and is certain once 1.5 seconds have built up.
        spawnTimer += Time.deltaTime;
        spawnDelay = UnityEngine.Random.Range(0.5f, 1.5f);
        if (enmNumber > 0 && spawnTimer >= spawnDelay)
        {

            GameObject monsterModel = null;

            if (enmClass == MoveCategory.Fly)
            {
                monsterModel = Instantiate(enmF[enemyFlyCurrentID], turningPointSet[0].transform.position, basicAngle);
            }
            else
            {
                monsterModel = Instantiate(enmG[enemyLanCurrentID], turningPointSet[0].transform.position,basicAngle);
            }

            if (enmBoss)
            {
                // Bosses are shown at double size.
                monsterModel.transform.localScale = monsterModel.transform.localScale * 2f;
            }

            var monster = monsterModel.GetComponent<Enemy>();
            //引擎核心向怪物UI生成
            var hpBar = Instantiate(enemyHpPar);

            hpBar.transform.SetParent(this.enemyUIPoint.transform, false);

            monster.hp = hpBar;
            monster.gc = this;

            monster.sign = Instantiate(sign);
            signs.Add(monster.sign);

            hpBar.GetComponent<EnemyHpSlider>().enemy = monster;
            hpBar.GetComponent<EnemyHpSlider>().uic = this.uic;
            hpBar.gameObject.SetActive(false);
            

            // Land enemies follow the pathfinding route; flying enemies follow the fixed
            // flightPath.
            if (enmClass == MoveCategory.Land)
            {
                monster.route = resultPath;
            }
            else
            {
                monster.route = flightPath;

            }

            monster.CampCategory = CampCategory.Enemy;
            monster.UnitIsBoss = this.enmBoss;
            monster.MoveCategory = this.enmClass;
            monster.Life = enmHp;
            monster.LifeBase = enmHp;
            monster.MoveSpeed = enmSpeed;
            monster.MoveSpeedBase = enmSpeed;
            monster.AttackForceBase = enmAttack;
            monster.gold = enmGold;

            monster.Defense = enmArmor;
            monster.DefenseBase = enmArmor;
            // Scene bonuses are applied after all base stats are set.
            monster.SceneInceaseAttack();

            this.enmNumber--;
            this.enemySet.Add(monster);
            spawnTimer = 0f;
            spawnDelay = 0f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs the state machine first, then the shared unit's buffs, on every frame.
        GameUpdate();
        this.globleUnit.buffUpdateSystem();
    }


    /// <summary>
    /// 游戏逻辑中的FixedUpdate，调用所有mono中每一帧update之前执行
    /// </summary>
    private void FixedUpdate()
    {
        // Passive abilities fire on every physics step, for every gem in totalSumgemstone.
        foreach (var gem in this.totalSumgemstone)
        {
            gem.executeAbility(TriggerScene.被动触发);
        }




    }



    /// <summary>
    /// 如果打开特殊迷宫那么重载数据
    /// </summary>
    public void RestoreData(bool isOpenPsd)
    {
        // Resets the run to an empty board: labels, floating texts, enemies, markers, gems and
        // stones are destroyed, and gold, health, allowance and UI are reset. The state ends as
        // 结束.
        if (isOpenPsd)
        {
            uic.DestructionMaze();
            uic.ispd = false;
        }

        uic.infor.BasicInformation(0, 0, 0, 0);
        Time.timeScale = 1;
        this.uic.bOpen.gameObject.SetActive(false);
        this.uic.bStop.gameObject.SetActive(true);

        this.DestructionGemName();

        foreach (var em in this.effectFontDisplays)
        {
            if (em != null)
            {
                Destroy(em.gameObject);
            }

        }

        this.effectFontDisplays.Clear();
        
        //先删除怪物和怪物UI
        foreach (var monster in this.enemySet)
        {
            // Each enemy's health bar is destroyed along with the enemy.
            Destroy(monster.hp);
            Destroy(monster.gameObject);
        }

        //进行网格UI删除
        foreach (var displayGrid in groundDisplays)
        {
            Destroy(displayGrid.gameObject);
        }
        groundDisplays.Clear();
        //完成对单位的数组的清理
        this.enemySet.Clear();
        //引擎脚本变数为游戏状态 结束
        this.gs = GameState.结束;
        //进行一次轮盘
        GameUpdate();

        //根据数据库中存储的金币属性刷新游戏信息
        UserData userData = GlobalManager.getUserData();

        // Wave 0, so the next 开始 raises it to 1.
        wave = 0;

        //清除UIEnemyGROOVE怪物UI预设的信息
        EnemyWave enemf = uic.enemf;
        enemf.monsterDisplay.text = "";
        enemf.monsterNumber.value = 0f;
        // Destroy is deferred until the end of the frame, so childCount stays stable while this
        // loop walks the children.
        for (var i = 0; i < this.enemyUIPoint.transform.childCount; i++)
        {
            Destroy(enemyUIPoint.transform.GetChild(i).gameObject);
        }
        //清除地块的宝石块块信息
        foreach (var gem in totalSumgemstone)
        {

            // Gem floors are emptied before their gems are destroyed, in both the saved set and
            // this round's set.
            gem.floor.GetComponent<Floor>().gem = null;
            gem.floor.GetComponent<Floor>().StateChange((int)Floor.FloorCategory.Empty);
            Destroy(gem.gameObject);
        }
        foreach (var gem in gemstone)
        {
            gem.floor.GetComponent<Floor>().gem = null;
            gem.floor.GetComponent<Floor>().StateChange((int)Floor.FloorCategory.Empty);
            Destroy(gem.gameObject);
        }

        foreach (var stone in stoneAggregate)
        {

            stone.transform.parent.GetComponent<Floor>().StateChange((int)Floor.FloorCategory.Empty);
            Destroy(stone);
        }


        totalSumgemstone.Clear();
        gemstone.Clear();
        stoneAggregate.Clear();

        baseBloodVolume = Consts.BASAL_BLOOD_VOLUME;
        uic.baseLiftingTimes = 0;
        // Gold and the placement allowance are recomputed from the current talent bonuses.
        goldCoin = (int)userData.talentsAdd[(int)GeniusType.Gold] + Consts.START_COIN_COUNT;
        numberStones = Consts.BASE_PLACEMENT_NUMBER + (int)userData.talentsAdd[(int)GeniusType.Mobilization];
        numberStonesBase = numberStones;

        uic.goldNumber.text = goldCoin.ToString();
        uic.BloodVolumeModification(0);
        uic.infor.gemGradeLevel = 0;
        uic.qualityPrice.gameObject.SetActive(true);
        uic.infor.Probability();

        // Turning points and lines are cleared, so the next map rebuilds its path.
        turningPoint.Clear();
        uic.lines = null;
        print("清除信息");
        this.uic.promotingConsumption.text = "10";

        this.uic.stopAll.gameObject.SetActive(true);
        this.uic.startAll.gameObject.SetActive(false);

        this.uic.gemAttackStop = true;
        //防御塔的全功能强制关闭
        GuidancePreset(null);

        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 迷宫游戏流程状态机任务调度
    /// </summary>
    public void GameUpdate()
    {
        
        // One step of the round machine, run every frame; a state with no case here does nothing.
        UserData userData = GlobalManager.getUserData();
        switch (gs)
        {
            // A new run raises the wave and clears stored monster stats, so MonsterAttributes
            // generates fresh ones.
            case GameState.开始:
                {
                    wave++;
                    //当战斗开始的时候就清除本次获取的怪物属性
                    userData.monsterAttributes.Clear();
                    //学引擎设置游戏状态机
                    this.gs = GameState.提示放置;
                    break;
                }
            case GameState.继续:
                wave++;
                this.gs = GameState.提示放置;
                break;
            // gs is not changed in this case, so this block runs on every frame until gs changes.
            case GameState.提示放置:
                {
                    //检查是否在放置的时候是否需要提示放置宝石的信息，如果不再tips里面传入字符串，指定把值为null
                    uic.TipsCreateGem();
                    uic.tipe.gameObject.SetActive(true);
                    uic.resetButton.gameObject.SetActive(false);

                    uic.MessageDisplay(GameData.getText("147") + " 0/" + this.numberStonesBase);

                    if (userData.IsStart != 0)
                    {
                        uic.DisplayTips(GameData.getText("86"), 0.5f);
                    }

                    //清空角色在这一轮次的初始化数据
                    EmptyingState();
                    uic.enemf.Wavenumber();

                    increaseProbability = Vector3.zero;
                    uic.liftingProbabilityDisplay.gameObject.SetActive(false);


                    // Priority markers from the previous wave are destroyed.
                    if (this.signs.Count > 0)
                    {
                        foreach (var sign in this.signs)
                        {
                            Destroy(sign.gameObject);
                        }
                        this.signs.Clear();
                    }


                    //完成游戏中寻路看得到路径
                    if (uic.lines == null || uic.lines.Count == 0)
                    {
                        this.Pathfinding();
                    }


                    GuidancePreset(uic.lines[0]);

                    break;
                }
            case GameState.放置:
                {
                    // Once the allowance is used up, the hint text is built and the state moves to
                    // 提示保留.
                    if (numberStones == 0)
                    {
                        //合成提示放在最后剩最后一个子的时候
                        uic.simpleSynthesis.text = this.SyntheticHintsText();
                        gs = GameState.提示保留;
                        uic.MessageDisplay(GameData.getText("148"));
                        if (userData.IsStart != 0)
                        {
                            uic.DisplayTips(GameData.getText("87"), 0.5f);
                        }
                    }
                    break;
                }
            // Merge hints for this round's gems are computed once, then the state waits in 保留.
            case GameState.提示保留:
                {
                    //保留宝石
                    RefreshGemstoneStatus(userData.ISBuyingSlates);
                    this.gs = GameState.保留;
                    break;
                }
            // Prepares the wave: stats are drawn and possibly replaced by saved ones, the UI is
            // updated, gem stats are recalculated and the state switches to 出怪中.
            case GameState.提示出怪:
                {

                    uic.TipeDisappear();

                    if (nfgp.isNewFingerGuide)
                    {
                        //指引标记
                        nfgp.groundSelectionButton.gameObject.SetActive(false);
                        nfgp.newFingerGuideButton.gameObject.SetActive(false);
                        nfgp.guideArrow.gameObject.SetActive(false);
                        nfgp.guidanceInformation.gameObject.SetActive(false);
                    }

                    uic.DisplayTips(GameData.getText ("88"),0);
                    //把怪物属性显示出来
                    BasicInformationRefresh();
                    RandomEnm();
                    MonsterAttributes();

                    uic.enemf.EnemyNumberDisplay(this.enmNumberRecord, this.enmNumberRecord);
                    //显示用 
                    uic.enemf.MonsterDisplay();

                    //关闭攻击范围及关闭信息选项框
                    cm.GemAttackRangeDisplay(totalSumgemstone, null);
                    cm.GemstoneInformationBrief(null);

                    //在出怪之前重计算宝石属性，防止对怪物修改造成百分比偏差，原因是怪物刷出来的时候宝石会还原再次属性计算
                    RecalculateGemstoneInformation(totalSumgemstone);
                    //升级更行工作提示状态,把更新工作放在出怪前，防止出怪显示的时候关闭面板显示会出现UI的怪异情况，卡住
                    UpgradeGem(totalSumgemstone);


                    this.gs = GameState.出怪中;
                    gc.stoneWallS.Clear();

                    break;
                }
            // Spawns until enmNumber runs out, then waits for the field to clear.
            case GameState.出怪中:
                {


                    CreateMonster();
                    if (this.enmNumber <= 0)
                    {
                        this.gs = GameState.出怪结束;
                    }


                    break;
                }

            // The round ends only when no enemies are left alive.
            case GameState.出怪结束:
                {
                    if (this.enemySet.Count == 0)
                    {

                        RoundEndTrigger(this.totalSumgemstone);

                        userData.PurchaseProbability = 0;
                        this.gs = GameState.提示放置;

                        // Progress is saved before wave is raised below, so the saved wave is the
                        // one just finished.
                        PreservationProgress();

                        if (nfgp.isNewFingerGuide)
                        {
                            if(nfgp.round < nfgp.guideGridID.Length)
                            {
                                nfgp.groundSelectionButton.gameObject.SetActive(true);//出新手引导

                                //在这个地方是否进入速度关卡
                                //在这个地方判断怪物的速度到了
                                if (nfgp.isNewFingerSpeed)
                                {

                                    // Guide rounds 25 and 45 show special messages. At 45, if no
                                    // merge is available, the guide jumps to round 47.
                                    if (nfgp.round == 25)
                                    {
                                        nfgp.guidanceInformation.text = GameData.getText(nfgp.guideLanguage[4]);
                                        nfgp.FingerDisplay(4);
                                    }
                                    else if (nfgp.round == 45)
                                    {
                                        if (nfgp.JudgementSynthesis())
                                        {
                                            nfgp.GuidelineDisplay(43);
                                            nfgp.guidanceInformation.text = GameData.getText(nfgp.guideLanguage[14]);
                                        }
                                        else
                                        {
                                            nfgp.round = 47;
                                            nfgp.ground = 47;
                                            nfgp.GuidelineDisplay(47);
                                            nfgp.guidanceInformation.text = GameData.getText(nfgp.guideLanguage[0]);
                                        }
                                    }
                                    else
                                    {
                                        nfgp.GuidelineDisplay(nfgp.round);
                                        nfgp.guideArrow.gameObject.SetActive(true);//引导箭头
                                    }

                                }


                                nfgp.guidanceInformation.gameObject.SetActive(true);
                            }
                            else
                            {
                                nfgp.EndingGuidelines();
                            }
                        }


                        //竞技模式每一关都梳理一次记录榜
                        if ((GlobalManager.gameMode == GameMode.Sports && this.wave == GlobalManager.competitiveWavenumber)|| (userData.GameMode == (int)GameMode.NoviceMode  && this.wave >= 30))
                        {
                            userData.NoviceGemMode = 1;
                            this.GemSettlement();
                        }
                        this.wave++;
                    }
                    break;
                }




            // The failure path shows its tips, resets revive count and saves, then ends in 结束.
            case GameState.提示失败:
                {
                    //UI关闭
                    uic.gip.gameObject.SetActive(false);
                    uic.CancelExchange();
                    uic.CloseButtonGroup();
                    uic.TipsFaill();
                    uic.DisplayTips(GameData.getText(GameData.getText("90")), 0f);
                    userData.ResurrectionsNumber = 0;
                    GlobalManager.saveUserData(userData);
                    this.gs = GameState.结束;

                   
                    break;
                }
            // Enemies are cleared before the revive choice.
            case GameState.提示复活:
                {
                    ClearMonsterData();

                    GemResurrection();
                    break;
                }
            case GameState.提示广告:
                {
                    
                    AdvertisingAwards();
                    break;
                }
        }
    }


    /// <summary>
    /// Ends the run: enemies are cleared, revives reset and saved progress dropped, and the reward
    /// prompt comes next.
    /// </summary>
    public void GemSettlement()
    {
        UserData userData = GlobalManager.getUserData();
        gc.gs = GemstoneController.GameState.提示广告;
        gc.ClearMonsterData();
        userData.ResurrectionsNumber = 0;
        userData.progress = null;
        GlobalManager.saveUserData(userData);
    }

    public void ClearMonsterData()
    {
        // Destroys each enemy with its health bar and empties enemySet.
        foreach (var en in this.enemySet)
        {
            //删除Enemy对象创建的UI
            Destroy(en.hp.gameObject);
            //删除Enemy对象
            Destroy(en.gameObject);
        }
        this.enemySet.Clear();
    }



    /// <summary>
    /// 游戏复活
    /// </summary>
    public void GemResurrection()
    {
        // Saved progress is dropped first. While ResurrectionsNumber is at most 3 the revive panel
        // opens and the state waits; otherwise the counter resets and the reward step follows.
        var userData = GlobalManager.getUserData();
        userData.progress = null;
        GlobalManager.saveUserData(userData);
        if (userData.ResurrectionsNumber <= 3)
        {
            this.uic.resurrectionPanel.OpenPanel(userData.ResurrectionsNumber, this);
            this.gs = GameState.等待复活;
        }
        else
        {
            userData.ResurrectionsNumber = 0;
            this.gs = GameState.提示广告;
        }
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 广告奖励
    /// </summary>
    public void AdvertisingAwards()
    {

        // Reward tier by wave. Waves 20 to 30 give 1 and each further ten waves add one, up to 7
        // after wave 80; below 20 it stays 0. Example: wave 35 gives 2.
        var advertisingReward = 0;
        if (wave >= 20 && wave <= 30)
        {
            advertisingReward = 1;
        }
        else if (wave > 30 && wave <= 40)
        {
            advertisingReward = 2;
        }
        else if (wave > 40 && wave <= 50)
        {
            advertisingReward = 3;
        }
        else if (wave > 50 && wave <= 60)
        {
            advertisingReward = 4;
        }
        else if (wave > 60 && wave <= 70)
        {
            advertisingReward = 5;

        }
        else if (wave > 70 && wave <= 80)
        {
            advertisingReward = 6;

        }
        else if (wave > 80)
        {
            advertisingReward = 7;
        }


        // Only from wave 3 is the reward panel offered; earlier runs go straight to 提示失败.
        if (this.wave > 2)
        {
            uic.advertisingRewardPanel.OpenPanel(advertisingReward, this);

            this.gs = GameState.等待广告;
        }
        else
        {
            uic.advertisingRewardPanel.gameObject.SetActive(false);
            this.gs = GameState.提示失败;
        }
    }


    





    /// <summary>
    /// 刷新基础信息
    /// </summary>
    public void BasicInformationRefresh()
    {
        //基础信息刷新
        if (uic.lines != null)
        {
            // Path length is taken only when a path exists, otherwise the last value is kept.
            length = uic.lines[0].Count;
        }
        stoneNumber = stoneAggregate.Count;

        basicGemNumber = 0;

        // Gems with a nonzero category count as basic, and all others in totalSumgemstone count as
        // synthesized.
        foreach(var gem in totalSumgemstone)
        {
            if(gem != null && gem.GemCategoryDataID != 0)
            {
                basicGemNumber++;
            }
        }

        synthGemNumber = this.totalSumgemstone.Count-basicGemNumber;
        uic.infor.BasicInformation(length, stoneNumber, basicGemNumber, synthGemNumber);

        leng = length;
        ston = stoneNumber;
        basic = basicGemNumber;
        synth = synthGemNumber;

    }


    /// <summary>
    /// 在回合结束后触发的各种效果
    /// </summary>
    public void RoundEndTrigger(List<Gemstone> allGems)
    {
        // Fires round-end abilities on each gem in the given list.
        if (allGems.Count > 0)
        {
            foreach (var gem in allGems)
            {
                gem.executeAbility(TriggerScene.回合结束触发);
            }
        }
    }


    /// <summary>
    /// 计算宝石
    /// </summary>
    public void RecalculateGemstoneInformation(List<Gemstone> combines)
    {
        // Same rebuild as GemRefreshInformation, without evolution marking or series bonuses.
        this.EraseStatus(combines);
        //刷新宝石的合并状态
        this.RetainGem(combines);
        this.GlobalSupersynthesis();
    }


    /// <summary>
    /// 清空状态，主要是为了加速怪物之前计算宝石数值
    /// </summary>
    public void EmptyingState()
    {
        // Each gem gets a fresh, empty enemy list before the wave.
        if (totalSumgemstone != null && totalSumgemstone.Count > 0)
        {
            foreach (var f in totalSumgemstone)
            {
                f.enemy = new List<Enemy>();
            }

        }
        
    }


    /// <summary>
    /// 解析路径
    /// </summary>
    public List<Floor> RestorePath(List<List<Floor>> ff)
    {
        // Flattens the lines into one list, keeping their order.
        List<Floor> floor = new List<Floor>();
        foreach (var f in ff)
        {
            foreach (var ffs in f)
            {
                floor.Add(ffs);
            }
        }
        return floor;
    }



    /// <summary>
    /// 简易保存（金币属性加成测试）
    /// </summary>
    public void SimplePreservation()
    {
        // Writes gold and quality into saved progress when progress exists; the user data is saved
        // in either case.
        UserData data = GlobalManager.getUserData();
        if (data != null)
        {
            if (data.progress != null)
            {
                data.progress.goldNumber = goldCoin;
                data.progress.gemQuality = uic.infor.gemGradeLevel;
            }
        }

        GlobalManager.saveUserData(data);
    }



    /// <summary>
    /// 提前保存数据
    /// </summary>
    public void GoldCoinPatch()
    {
        // Only during 保留 or 放置. It expects saved progress to exist, and merges each modified floor
        // into it.
        if (gs == GameState.保留 || gs == GameState.放置)
        {
            UserData data = GlobalManager.getUserData();
            data.progress.goldNumber = goldCoin;
            data.progress.castleHp = baseBloodVolume;
            data.progress.bloodNumber = this.uic.baseLiftingTimes;
            data.progress.ston = ston;
            data.progress.basic = basic;
            data.progress.synth = synth;
            foreach (var floor in modifyGrounds)
            {
                ModifyingData(floor);
            }
            GlobalManager.saveUserData(data);
        }

    }

    /// <summary>
    /// A floor holding a gem updates every saved location on that floor, or adds a new one, and
    /// marks the floor Gem. Otherwise the floor is marked Stone and the first saved gem on it is
    /// blanked with floor -1.
    /// </summary>
    private void ModifyingData(Floor floor)
    {
        UserData data = GlobalManager.getUserData();
        if (data != null && floor != null && data.progress != null)
        {
            var gem = floor.gem.GetComponent<Gemstone>();
            if (gem != null)
            {
                bool updated = false;
                foreach (var g in data.progress.gemLocations)
                {
                    if (g.f == floor.ID)
                    {
                        if (gem != null)
                        {
                            g.f = gem.floor.ID;
                            g.g = gem.ID;
                            g.k = gem.TotalKill;
                            g.a = gem.upperLimitGoldCoin;
                            g.m = (int)gem.gemAttackMode;
                            updated = true;
                        }
                    }
                }

                if (!updated)
                {
                    GemLocation gemLocation = new GemLocation();
                    gemLocation.f = gem.floor.ID;
                    gemLocation.g = gem.ID;
                    gemLocation.k = gem.TotalKill;
                    gemLocation.a = gem.upperLimitGoldCoin;
                    gemLocation.m = (int)gem.gemAttackMode;
                    data.progress.gemLocations.Add(gemLocation);
                }

                foreach (var fs in data.progress.floors)
                {
                    if (fs.f == floor.ID)
                    {
                        fs.s = (int)Floor.FloorCategory.Gem;
                    }

                }

            }
            else
            {
                foreach (var floors in data.progress.floors)
                {
                    if (floors.f == floor.ID)
                    {
                        floors.s = (int)Floor.FloorCategory.Stone;
                    }
                }

                foreach (var gems in data.progress.gemLocations)
                {
                    if (gems.f == floor.ID)
                    {
                        gems.f = -1;
                        gems.g = 0;
                        gems.k = 0;
                        gems.a = 0;
                        gems.m = 0;
                        return;
                    }
                }
            }

        }
    }




    /// <summary>
    /// 进度保存
    /// </summary>
    public void PreservationProgress()
    {
        // Takes a fresh snapshot: one entry per floor in gst order and one gem per floor. If two
        // gems share a floor, the first one in totalSumgemstone is kept.
        Progress progress = new Progress();
        progress.wave = wave;
        progress.goldNumber = goldCoin;
        progress.castleHp = baseBloodVolume;

        //特有个别属性
        progress.gemQuality = uic.infor.gemGradeLevel;
        progress.leng = leng;
        progress.ston = ston;
        progress.basic = basic;
        progress.synth = synth;
        progress.bloodNumber = this.uic.baseLiftingTimes;

        //确保所有ID都已经建立完毕
        foreach (var floor in gst)
        {
            FloorLocation floorLocation = new FloorLocation();
            floorLocation.f = floor.ID;
            floorLocation.s = (int)floor.elementCategory;
            progress.floors.Add(floorLocation);
        }
        //确保在可读写状态下所有读取完毕
        foreach (var gem in totalSumgemstone)
        {
            if (!DataDuplicationGemLocations(progress.gemLocations, gem.floor.ID))
            {
                GemLocation gemLocation = new GemLocation();
                gemLocation.f = gem.floor.ID;
                gemLocation.g = gem.ID;
                gemLocation.k = gem.TotalKill;
                gemLocation.a = gem.upperLimitGoldCoin;
                gemLocation.m = (int)gem.gemAttackMode;
                progress.gemLocations.Add(gemLocation);
            }

        }

        UserData data = GlobalManager.getUserData();
        if (data != null)
        {
            // The new progress replaces the old, and the round's saved gem IDs are cleared because
            // the round is over.
            data.progress = progress;
            data.gemNumber.Clear();
        }

        // progress was already stored on data, so setting maze here is still saved.
        if (this.uic.ispd)
        {
            progress.maze = 1;
        }
        else
        {
            progress.maze = 0;
        }

        // The next round reads saved IDs from the start.
        ReadGemstoneProgressID = 0;

        GlobalManager.saveUserData(data);
        print("保存进度");

    }


    //当数据不存在，就写入，优化材料,PD
    private bool DataDuplicationGemLocations(List<GemLocation> gemLocations, int id)
    {

        // True when a saved location already uses this floor ID.
        foreach (var gem in gemLocations)
        {
            if (gem.f == id)
            {
                return true;
            }
        }

        return false;
    }




    //如果是看广告的情况，那么需要填补这个地块
    bool JudgementState(int forID)
    {
        // True when a gem placed this round stands on the floor with this ID.
        foreach (var gem in gemstone)
        {
            if (gem.floor.ID == forID)
            {
                return true;
            }
        }


        return false;
    }



    /// <summary>
    /// 每一轮的ID随机的问题，读取进度file
    /// 这个很简单，只需要对宝石的摆放的过程中把其随机ID存储即可
    /// </summary>
    public void ProgressGemstonePreservation(int gemID)
    {
        // Appends the ID so a reloaded round can replay draws in the same order.
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            userData.gemNumber.Add(gemID);
        }
        GlobalManager.saveUserData(userData);
    }

    /// <summary>
    /// 读取ID信息
    /// </summary>
    public int ReadGemstoneProgress()
    {
        // Returns the next saved ID and advances. The position advances even past the end, where 0
        // is returned.
        UserData userData = GlobalManager.getUserData();

        if (userData != null && userData.gemNumber.Count > ReadGemstoneProgressID)  //使用自增动作实现id的读取
        {
            var gemID = userData.gemNumber[ReadGemstoneProgressID];
            ReadGemstoneProgressID++;
            return gemID;
        }

        ReadGemstoneProgressID++;
        return 0;
    }



    /// <summary>
    /// 增加判断怪物属性，如果和之前的进度属性一样就读取进度，不一样就新建
    /// </summary>
    void MonsterAttributes()
    {
        // Stored stats use 8 slots: count, health, speed, attack, gold, armor, wave, full count.
        // When the stored wave matches they replace the new stats; otherwise new stats are stored,
        // overwriting the 8 slots or rebuilding the list.
        UserData userData = GlobalManager.getUserData();
        if (userData != null)
        {
            if (userData.monsterAttributes.Count == 8)
            {
                if (userData.monsterAttributes[6] == this.wave)
                {
                    enmNumber = (int)userData.monsterAttributes[0];
                    enmHp = userData.monsterAttributes[1];
                    enmSpeed = (int)userData.monsterAttributes[2];
                    enmAttack = (int)userData.monsterAttributes[3];
                    enmGold = (int)userData.monsterAttributes[4];
                    enmArmor = (int)userData.monsterAttributes[5];
                    this.enmNumberRecord = (int)userData.monsterAttributes[7];

                    return;
                }
                else
                {
                    ObtainMonster(true);
                    return;
                }
            }
            ObtainMonster(false);
        }

    }

    /// <summary>
    /// 实现对怪物属性的修正代替
    /// </summary>
    void ObtainMonster(bool overwriteSaved)
    {
        // Adjustments happen only here, before storing, so restored stats already include them and
        // are not adjusted twice.
        UserData userData = GlobalManager.getUserData();

        if (userData.GameMode == (int)GameMode.NoviceMode)
        {
            enmHp = (long)(enmHp * 0.5f);
        }


        if(userData.talentsAdd[(int)GeniusType.Mobilization]!=0)
        {
            // Each point of the Mobilization talent adds 5% health. With talent 2, health 1000
            // becomes 1000 + 100 = 1100.
            enmHp = (long)(enmHp * userData.talentsAdd[(int)GeniusType.Mobilization] * 0.05f) + enmHp;
        }


        if (overwriteSaved)
        {
            userData.monsterAttributes[0] = enmNumber;
            userData.monsterAttributes[1] = enmHp;
            userData.monsterAttributes[2] = enmSpeed;
            userData.monsterAttributes[3] = enmAttack;
            userData.monsterAttributes[4] = enmGold;
            userData.monsterAttributes[5] = enmArmor;
            userData.monsterAttributes[6] = this.wave;
            userData.monsterAttributes[7] = this.enmNumberRecord;
        }
        else
        {
            userData.monsterAttributes.Clear();
            userData.monsterAttributes.Add(enmNumber);
            userData.monsterAttributes.Add(enmHp);
            userData.monsterAttributes.Add(enmSpeed);
            userData.monsterAttributes.Add(enmAttack);
            userData.monsterAttributes.Add(enmGold);
            userData.monsterAttributes.Add(enmArmor);
            userData.monsterAttributes.Add(this.wave);
            userData.monsterAttributes.Add(this.enmNumberRecord);
        }

        GlobalManager.saveUserData(userData);
    }



    /// <summary>
    /// 判断数据是否是第一次进入，如果不是则读取过去数据，如果是则新建数据
    /// </summary>
    public void ReadProgress()
    {
        // Builds the 33 by 33 element grid, resets the series table and links elements to floors.
        // The saved progress is then restored, or a new run is set up.
        elements = Element.initElement2(33, 33, 10f, 10f, 0f, 0f);//新建Ele数据点的GC
        this.InitialSerData();
        IrrigationData();//新建数据点的引用

        UserData data = GlobalManager.getUserData();
        // When IsStart is off, saved progress is dropped, so nothing can be loaded below.
        if (data.IsStart == (int)StatusType.Off)
        {
            data.progress = null;
            nfgp.NewFingerEnding();
        }




        // The load flag is used once and cleared immediately.
        if (GlobalManager.isLoadProgress)
        {
            GlobalManager.isLoadProgress = false;
            if (data != null)
            {
                Progress PG = data.progress;

                if (PG != null)
                {

                    wave = PG.wave;

                    goldCoin = PG.goldNumber;
                    uic.GoldCoinDisPlay(0);
                    this.diamondsCoin = data.CurrencyGem;


                    baseBloodVolume = PG.castleHp;
                    this.uic.baseHp.text = baseBloodVolume.ToString();
                    uic.baseLiftingTimes = PG.bloodNumber;

                    // Example: 2 earlier health purchases show a cost of 2 * 3 + 10 = 16.
                    uic.promotingConsumption.text = (uic.baseLiftingTimes * 3 + 10).ToString();
                    uic.BloodVolumeModification(0);

                    uic.infor.gemGradeLevel = PG.gemQuality;
                    uic.infor.ProbabilityDisplay(uic.infor.gemGradeLevel);

                    if (PG.maze == 0)
                    {
                        uic.ispd = true;
                    }
                    else
                    {
                        uic.ispd = false;
                    }

                    if (data.ChooseMazePurchase != 0)
                    {

                        uic.PD();
                    }

                    //生成场景中所有的石头
                    int i = 0;
                    // Floor states are restored by position, which relies on gst having the same
                    // order as when it was saved. Stones are recreated where the state is Stone.
                    foreach (var f in PG.floors)
                    {
                        gst[i].StateChange(f.s);
                        if (f.s == (int)Floor.FloorCategory.Stone)
                        {
                            LocationGeneratesGemstones(0, gst[i]);
                        }
                        i++;
                    }
                    // Turning points are collected after floor states are restored, since they
                    // depend on the Turning state.
                    StorageGrid();

                    //生成所有的宝石
                    foreach (var f in PG.gemLocations)
                    {
                        // Gems are recreated on their saved floors with saved kills, attack mode
                        // and gold limit, then their kill bonus is applied.
                        var floor = this.FindGround(f.f);
                        if (floor != null)
                        {

                            var gem = LocationGeneratesGemstones(f.g, floor);
                            gem.TotalKill = f.k;
                            gem.gemAttackMode = (GemAttackMode)f.m;
                            gem.upperLimitGoldCoin = f.a;
                            gem.KillingIncreasesAttack();

                            gc.totalSumgemstone.Add(gem);
                            
                        }
                    }

                    this.BasicInformationRefresh();
                    //刷新宝石的合并状态
                    this.GemRefreshInformation();

                    

                }
            }
        }
        else
        {

            // A new run gets empty progress, a fresh grid scan and cleared draw IDs, and the
            // ACityTrip talent places that many random gems.
            Progress progress = new Progress();
            data.progress = progress;

            //  把随机的购买抽卡率归零
            data.PurchaseProbability = 0;
            data.ResurrectionsNumber = 0;

            ScreeningGrid();
            data.gemNumber.Clear();


            if (data.talentsAdd[(int)GeniusType.ACityTrip] != 0)
            {
                this.RandomPlacement((int)data.talentsAdd[(int)GeniusType.ACityTrip]);
            }
        }

        if (data != null)
        {
            gc.diamondsCoin = data.CurrencyGem;
        }

        GlobalManager.saveUserData(data);

        // Built only once, so repeated enables do not duplicate the flight path.
        if (flightPath.Count == 0)
        {
            foreach (var id in Consts.FLIGHT_PATH_IDS)
            {
                flightPath.Add(gst[id - 1]);
            }
        }
    }

    /// <summary>
    /// 根据ID搜索对应的Floor
    /// </summary>
    public Floor FindGround(int ID)
    {

        // Linear search by ID; null when no floor matches.
        foreach (var floor in this.gst)
        {
            if (floor.ID == ID)
            {
                return floor;
            }
        }


        return null;
    }


    /// <summary>
    /// Arrow objects from the last GuidancePreset call, destroyed on the next call.
    /// </summary>
    private List<GameObject> guideArrows = new List<GameObject>();

    /// <summary>
    /// 箭头引导
    /// </summary>
    public void GuidancePreset(List<Floor> targets)
    {
        //UI清空
        if (guideArrows.Count > 0)
        {
            // Previous arrows are always removed, even when no new ones are drawn.
            foreach (var preset in guideArrows)
            {
                if (preset != null)
                {
                    Destroy(preset.gameObject);
                }
            }
            guideArrows.Clear();
        }

        var user = GlobalManager.getUserData();
        // One arrow per floor when the guide setting is on, raised 0.03 above its floor.
        if (targets != null && user.GuidancePresupposition == (int)StatusType.On)
        {
            for (var i = 0; i < targets.Count; i++)
            {
                var arrow = Instantiate(guidePreset, targets[i].transform.position, Quaternion.identity);
                arrow.transform.SetParent(targets[i].transform);
                arrow.transform.localPosition = new Vector3(0f, 0.03f, 0f);
                guideArrows.Add(arrow);
                arrow.gameObject.SetActive(true);

                if (i + 1 < targets.Count)
                {

                    // An arrow whose next floor is at the same position is hidden, since there is
                    // no direction to face.
                    if (targets[i + 1].transform.position == arrow.transform.position)
                    {
                        arrow.gameObject.SetActive(false);
                    }
                    else
                    {
                        arrow.transform.LookAt(targets[i + 1].transform);
                    }

                }
                else if (i + 1 == targets.Count)
                {
                    // The last arrow is turned a fixed 90 degrees about Y.
                    arrow.transform.rotation = Quaternion.Euler(new Vector3(0, 90f, 0));
                }
            }


        }
        else
        {
            // With no targets or the guide off, the hint text is cleared.
            uic.simpleSynthesis.text = "";
        }
    }


    public string SyntheticHintsText()
    {
        // Builds one hint per distinct ID among this round's gems, checked against the IDs in
        // totalSumgemstone. An empty string is returned when no hint was added.
        listID.Clear();
        pastsID.Clear();

        foreach (var gem in totalSumgemstone)
        {
            this.listID.Add(gem.ID);
        }
        string sug = GameData.getText("171") + ":";
        foreach (var gem in gemstone)
        {
            if (!pastsID.Contains(gem.ID))
            {
                sug += JudgingSyntheticInformation(gem);
                pastsID.Add(gem.ID);
            }
        }

        if (sug != (GameData.getText("171") + ":"))
        {
            return sug;
        }

        return "";
    }



    public string JudgingSyntheticInformation(Gemstone gem)
    {
        // Returns text for the first basic recipe that uses this gem and whose other parts all
        // appear in listID, or an empty string.
        List<TowerRecipeData> towerRecipes = GameData.getAllData<TowerRecipeData>();

        foreach (var towerRec in towerRecipes)
        {
            if (towerRec.syntheticConditions == (int)TowerSynthesisType.Basic)
            {
                //查询相同
                if (towerRec.partsMainID.Contains(gem.ID))
                {
                    gemsID.Clear();
                    gemsID.Add(gem.ID);
                    foreach (var gemCombine in listID)
                    {
                        if (towerRec.partsMainID.Contains(gemCombine) && !gemsID.Contains(gemCombine))
                        {
                            gemsID.Add(gemCombine);
                        }

                    }

                    if (this.gemsID.Count == towerRec.partsMainID.Length)
                    {
                        return GameData.getText("102") + gem.Code + GameData.getText("232") + towerRec.Title + "  ";
                    }
                }
            }
        }
        return "";
    }




    /// <summary>
    /// 简易版的综合判断   string list int
    /// </summary>
    /// <param name="gem">宝石字符串</param>
    /// <param name="listID">宝石ID</param>
    public string SimpleSyntheticJudgement(string gem, List<int> listID)
    {
        // Returns text for the first basic recipe whose parts all appear in listID, counting each
        // ID once.
        List<TowerRecipeData> towerRecipes = GameData.getAllData<TowerRecipeData>();
        int sum = 0;
        List<int> ids = new List<int>();

        foreach (var towerRec in towerRecipes)
        {
            if (towerRec.syntheticConditions == (int)TowerSynthesisType.Basic)
            {
                //查询相同
                foreach (var gemCombine in listID)
                {
                    if (towerRec.partsMainID.Contains(gemCombine))
                    {
                        if (!ids.Contains(gemCombine))
                        {
                            sum++;
                        }
                        ids.Add(gemCombine);
                    }
                }


                if (sum == towerRec.partsMainID.Length)
                {
                    return GameData.getText("102") + gem + GameData.getText("232") + towerRec.Title + "  ";
                }

                sum = 0;
                ids.Clear();
            }
        }
        return "";
    }


    /// <summary>
    /// 记录游戏时间与进度
    /// </summary>
    public void RecordGameStartTime()
    {
        var userData = GlobalManager.getUserData();
        // Stored as "yyyyMMdd HH:mm" text for the version line.
        userData.GameStartTime = DateTime.Now.ToString("yyyyMMdd HH:mm");
        GlobalManager.saveUserData(userData);
    }
    //popup_txt_version
    public void ExhibitionGameStartTime()
    {
        var userData = GlobalManager.getUserData();
        this.uic.txtVersion.text = Consts.GAME_VERSION + " " + userData.GameStartTime;
    }




    /// <summary>
    /// 计算套装加成
    /// </summary>
    public void RefreshSeriesAddition(List<Gemstone> gems)
    {
        // Resets the global bonus arrays to 10 slots, counts the distinct gem IDs of each series
        // present, applies the highest tier reached and refreshes every gem. Series i uses slot i
        // + 1, so at most nine series fit.
        GlobalManager.GemSeriesAddition = new float[10];
        GlobalManager.GemSeriesCound = 10;
        GlobalManager.GemAllAddition = 0;
        this.InitialSerData();
        var serieses = GameData.getAllData<GemSeriesData>();
        for (var i = 0; i < serieses.Count; i++)  //宝石有几种系列
        {
            List<int> seriesNumbers = new List<int>();  //宝石系列的编号
            var series = serieses[i];
            var counts = 0;
            foreach (var gem in gems)
            {
                // A gem counts only if it belongs to the series and its ID is listed there;
                // duplicate IDs count once.
                if (gem.GemSeriesID == series.ID && series.SeriesGemIDs.Contains(gem.ID))  //场上有多少个这个系列的宝石
                {
                    if (!seriesNumbers.Contains(gem.ID))
                    {
                        seriesNumbers.Add(gem.ID);
                        this.serGemIDs[i + 1, counts] = gem.ID;
                        counts++;
                    }
                }
            }

            this.serNum = -1;
            // Keeps the last tier whose threshold is met. With thresholds {2, 4, 6} and 5 distinct
            // gems, the tier is 1.
            for (var j = 0; j < series.SeriesNumber.Length; j++)
            {
                if (seriesNumbers.Count >= series.SeriesNumber[j])
                {
                    this.serNum = j;
                }
            }

            if (this.serNum != -1)
            {
                GlobalManager.GemSeriesAddition[i + 1] = series.SeriesHurt[this.serNum];
                GlobalManager.GemAllAddition += series.ALLHurt[this.serNum];
            }

        }
        //进行宝石在此刷新
        foreach (var gem in gems)
        {
            // Gems recompute their attack with the new bonuses.
            gem.SeriesInceaseAttack();
        }


    }


    /// <summary>
    /// Distinct gem IDs per series, as [series + 1, n], sized by GlobalManager.GemSeriesCound.
    /// </summary>
    [System.NonSerialized]
    public int[,] serGemIDs;
    int serNum = 0;

    /// <summary>
    /// Creates a square table of GemSeriesCound by GemSeriesCound entries, with every entry set to
    /// 0.
    /// </summary>
    public void InitialSerData()
    {
        this.serGemIDs = new int[GlobalManager.GemSeriesCound, GlobalManager.GemSeriesCound];
        for (var i = 0; i < GlobalManager.GemSeriesCound; i++)
        {
            for (var j = 0; j < GlobalManager.GemSeriesCound; j++)
            {
                this.serGemIDs[i, j] = 0;
            }
        }
    }


    List<int> equipmentTalentID = new List<int>();
    //天赋加成赋值
    public void RefreshTalentBonus()
    {
        // Clears the round's talent gem bonuses and every talentsAdd entry, then refills them for
        // equipped talents. Only talents whose state is 2 count as equipped. Basics talents take
        // GradeAddition at their level minus one; Gemstone talents add an attack bonus of
        // AbilityAdd[0] times the level. The talent data is indexed in the same order as
        // userdata.talents.
        this.talentGem.Clear();//清除本次天赋

        var talent = GameData.getAllData<TalentData>();
        UserData userdata = GlobalManager.getUserData();

        equipmentTalentID.Clear();
        for (var i = 0; i < userdata.EquiTalentsState.Length; i++)
        {
            if (userdata.EquiTalentsState[i] == 2)
            {
                equipmentTalentID.Add(userdata.EquiTalents[i]);
            }
        }
        //进本次局加成天赋
        for (var i = 0; i < userdata.talents.Length; i++)
        {
            userdata.talentsAdd[i] = 0;
            switch (talent[i].geniusCategory)
            {
                case GeniusCategory.Basics:
                    {
                        if (equipmentTalentID.Contains(i))
                        {
                            userdata.talentsAdd[i] = talent[i].GradeAddition[userdata.talents[i] - 1];
                        }
                        break;
                    }

                case GeniusCategory.Gemstone:
                    {
                        if (equipmentTalentID.Contains(i))
                        {
                            TalentGemAdd talAdd = new TalentGemAdd();
                            talAdd.ID = talent[i].TalentGemID;
                            talAdd.Level = userdata.talents[i];
                            talAdd.AttackAdd = (int)(talent[i].AbilityAdd[0] * userdata.talents[i]);
                            this.talentGem.Add(talAdd);
                        }
                        break;
                    }
            }
        }
    }





    /// <summary>
    /// 随机摆放宝石
    /// </summary>
    public void RandomPlacement(int count)
    {
        // Draws count distinct floor IDs from 1 to 1080. A draw equal to turning floor j's ID is
        // replaced by 1089 - j, and a repeated draw is retried. Each chosen floor gets a random
        // type from 1 to 8 and grade from 1 to 5 when both the floor and GemData exist.
        List<GemData> gemDatas = GameData.getAllData<GemData>();
        List<int> ids = new List<int>();
        for (var i = 0; i < count; i++)
        {
            var r = UnityEngine.Random.Range(1, 1081);
            for (var j = 0; j < this.turningset.Count; j++)
            {
                if (r == this.turningset[j].ID)
                {
                    r = 1089 - j;
                }
            }

            if (!ids.Contains(r))
            {
                ids.Add(r);
            }
            else
            {
                i--;
            }

        }

        foreach (var id in ids)
        {
            this.gemType = UnityEngine.Random.Range(1, 9);
            this.gemGrade = UnityEngine.Random.Range(1, 6);
            var fs = gst.FirstOrDefault(a => a.ID == id);

            var gemdata = gemDatas.FirstOrDefault(a => a.level == this.gemGrade && a.GemCategoryDataID == this.gemType);
            if (fs != null && gemdata != null)
            {
                var gem = LocationGeneratesGemstones(gemdata.ID, fs);
                totalSumgemstone.Add(gem);
            }
        }
        GemRefreshInformation();
    }

    public bool LabyrinthBlocking()
    {
        // The current floor is marked as an obstacle and the path rebuilt. If every line is
        // non-empty the wall stays; otherwise the floor reverts to Empty, a tip is shown and false
        // is returned.
        groundCurrent.StateChange((int)Floor.FloorCategory.Obstacle);
        Pathfinding();
        if (uic != null && uic.lines != null && uic.lines.Count > 0)
        {
            if (uic.lines.All(a => a.Count > 0))
            {
                return true;
            }
        }
        groundCurrent.StateChange((int)Floor.FloorCategory.Empty);
        uic.DisplayTips(GameData.getText("56"), 0);
        this.CloseGroundDisplay(false);
        return false;

    }







    /// <summary>
    /// 游戏状态机Type，游戏调度器
    /// </summary>
    public enum GameState
    {
        /// <summary>
        /// Round states switched on in GameUpdate. 保留, 提示成功, 结束, 等待复活 and 等待广告 have no case there,
        /// so GameUpdate does nothing while gs holds one of them.
        /// </summary>
        开始,
        提示放置,
        放置,
        提示保留,
        保留,
        提示出怪,
        出怪中,
        出怪结束,
        提示成功,
        提示失败,
        结束,
        提示复活,
        等待复活,
        提示广告,
        等待广告,
        继续,
    }

}
