// The content of the scenes the game loads (BattleScene2, EditingScenes, LoadingScene), of the operator tool's
// scene (ActivityScene) and of the prefabs its scripts instantiate, built from the game's own components with
// blank art. In Unity this is the scene and prefab files, which the repository lacks; a field left null here is
// filled by the engine stand-in's generic pass (a blank placeholder, or the scene's single instance of that component).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Scenes
{
    // Turning points 1..8 on the floors the flying route (Consts.FLIGHT_PATH_IDS) turns at.
    static readonly int[] TurningFloorIDs = { 1061, 929, 533, 557, 953, 941, 149, 165 };

    public static void Register()
    {
        SceneManager.RegisterScene("BattleScene2", BattleScene2);
        SceneManager.RegisterScene("EditingScenes", EditingScenes);
        SceneManager.RegisterScene("LoadingScene", LoadingScene);
        SceneManager.RegisterScene("ActivityScene", ActivityScene);
        Resources.Register("Prefabs/UI/Tips2", Done(Prefab("Tips2", "Tips2", typeof(Text))));
        Resources.Register("Prefabs/UI/RewardsPanel", Done(Prefab("RewardsPanel", "rewardPanel", typeof(RewardsPanelController))));
    }

    // ---- helpers ----
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.SetParent(parent, false);
        g.SetActive(active);
        return g;
    }

    /// <summary>An object carrying T; a panel starts closed (inactive) unless active is given.</summary>
    static T Add<T>(Transform parent, string name = null, bool active = false) where T : Component =>
        Obj(name ?? typeof(T).Name, parent, active).AddComponent<T>();

    /// <summary>n empty entries: the fill pass gives each engine-typed one a blank (the sizes the code indexes).</summary>
    static List<T> Blanks<T>(int n) => Enumerable.Repeat(default(T), n).ToList();

    /// <summary>A prefab: built inactive so no message runs, then made an asset.</summary>
    static GameObject Prefab(string name, string tag, params Type[] comps)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        if (tag != null) g.tag = tag;
        foreach (var t in comps) g.AddComponent(t);
        return g;
    }

    static GameObject Child(GameObject parent, string name, params Type[] comps)
    {
        var g = Obj(name, parent.transform);
        foreach (var t in comps) g.AddComponent(t);
        return g;
    }

    /// <summary>The scene's main camera at position, with the game's camera script T on it.</summary>
    static T MainCamera<T>(Vector3 position) where T : Component
    {
        var cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = position;
        cam.AddComponent<Camera>();
        return cam.AddComponent<T>();
    }

    static GameObject Done(GameObject g, bool active = true)
    {
        g.MarkAsPrefab();
        g.SetActive(active);
        return g;
    }

    /// <summary>The blank prefab of a list row (one per type); setup runs before it becomes an asset.</summary>
    static T Row<T>(Action<T> setup = null) where T : Component
    {
        if (!rows.TryGetValue(typeof(T), out var g))
        {
            g = Prefab(typeof(T).Name, null, typeof(T));
            setup?.Invoke(g.GetComponent<T>());
            rows[typeof(T)] = g = Done(g);
        }
        return g.GetComponent<T>();
    }
    static readonly Dictionary<Type, GameObject> rows = new Dictionary<Type, GameObject>();

    // ---- prefabs (assets: built once, kept across scene loads) ----
    static GameObject tile, mapA, mapB, gridSelection, stone, gem, enemyFly, enemyLand, sound, music, basePreset, guidePreset, skillEffects;
    static Tips tips;
    static Sign sign;
    static Slider hpBar;
    static EffectFontDisplay goldText;
    static GemNameText gemName;

    static void Prefabs()
    {
        if (tile != null) return;
        SceneManager.LeaveEmpty(typeof(Floor), "gem", "parent", "selectDisplayObject"); // no gem, no marker until the game sets them
        tile = Prefab("Floor", "Grid", typeof(Floor), typeof(GridState), typeof(BoxCollider));
        tile.layer = 9;
        tile = Done(tile);
        mapA = Done(Prefab("gridMapA", null, typeof(Renderer)));
        mapB = Done(Prefab("gridMapB", null, typeof(Renderer)));
        gridSelection = Done(Prefab("gridSelection", null, typeof(Renderer)));
        stone = Done(Prefab("stone", null, typeof(Renderer)));
        basePreset = Done(Prefab("basePreset", null, typeof(Renderer)));
        guidePreset = Done(Prefab("guidePreset", null, typeof(Renderer)));
        skillEffects = Done(Prefab("SkillEffects", null, typeof(ParticleSystem)));
        sound = Done(Prefab("SoundSprite", "Sound", typeof(SoundSprite), typeof(AudioSource)));
        music = Done(Prefab("MusicSprite", "Music", typeof(SoundSprite), typeof(AudioSource)));
        var t = Prefab("Tips", null, typeof(Tips));
        Child(t, "Text", typeof(Text));
        tips = Done(t).GetComponent<Tips>();
        sign = Done(Prefab("sign", null, typeof(Sign), typeof(Renderer)), false).GetComponent<Sign>();
        hpBar = Done(Prefab("enemyHpPar", null, typeof(Slider), typeof(EnemyHpSlider))).GetComponent<Slider>();
        goldText = Done(Prefab("gemGoldPar", null, typeof(EffectFontDisplay), typeof(TextMesh))).GetComponent<EffectFontDisplay>();
        gemName = Done(Prefab("gemName", null, typeof(GemNameText), typeof(Text))).GetComponent<GemNameText>();

        // Bullet: flies to the target; its effect is a particle system.
        var b = Prefab("Bullet", null, typeof(Bullet));
        b.GetComponent<Bullet>().effects = Child(b, "effects", typeof(ParticleSystem));
        var bullet = Done(b).GetComponent<Bullet>();

        // Gem: the animator and its event receiver (AnimatorBullet) on the model child.
        gem = Prefab("Gemstone", null, typeof(Gemstone), typeof(SphereCollider), typeof(AudioSource));
        var model = Child(gem, "model", typeof(Animator), typeof(AnimatorBullet), typeof(Renderer));
        var gs = gem.GetComponent<Gemstone>();
        gs.animator = model.GetComponent<Animator>();
        // The attack clip, played while AttackBool is on: aim, then fire (its animation events).
        gs.animator.clipBool = "AttackBool";
        gs.animator.events.Add(new AnimationEvent { time = 0.3f, functionName = "DefineGoals" });
        gs.animator.events.Add(new AnimationEvent { time = 0.6f, functionName = "BulletLaunch" });
        gs.BulletLaunchPoint = Child(gem, "BulletLaunchPoint");
        gs.attackRangeDisplay = Child(gem, "attackRangeDisplay", typeof(Renderer));
        gs.effects = Child(gem, "effects", typeof(ParticleSystem));
        gs.bullet = bullet;
        gem = Done(gem);

        enemyFly = Enemy("enemyFly", 3);   // EnemyNameData: 3 Bat
        enemyLand = Enemy("enemyLand", 1); // 1 Spider (EnemyWave.MonsterDisplay takes 0 for no name)
    }

    // Enemy: the collider is a child on layer 10 tagged Enemy (ClickMethod reads Enemy from its parent).
    static GameObject Enemy(string name, int nameID)
    {
        var g = Prefab(name, null, typeof(Enemy), typeof(AudioSource), typeof(Animator));
        var e = g.GetComponent<Enemy>();
        e.enemyNameID = nameID;
        e.anim = g.GetComponent<Animator>();
        e.enemyPoint = Child(g, "enemyPoint").transform;
        e.attackpoint = Child(g, "attackpoint");
        e.attackpoint.transform.localPosition = new Vector3(0, 0.5f, 0);
        e.enemymodel = Child(g, "enemymodel", typeof(Renderer));
        var col = Child(g, "collider", typeof(BoxCollider));
        col.layer = 10;
        col.tag = "Enemy";
        return Done(g);
    }

    // ---- the 33x33 board: CreateGrid.CreateGridStart builds it from the tile prefab ----
    static CreateGrid Board(Transform parent)
    {
        var cg = Add<CreateGrid>(parent, "CreateGrid", true);
        cg.transform.localPosition = new Vector3(-16.5f, 0, -16.5f);
        cg.numberGrids = new Vector2(33, 33);
        cg.gs = tile.GetComponent<Floor>();
        cg.gridMapA = mapA;
        cg.gridMapB = mapB;
        var stdout = Console.Out;
        Console.SetOut(TextWriter.Null); // CreateGridStart prints every tile's position
        try { cg.CreateGridStart(); } finally { Console.SetOut(stdout); }
        foreach (Transform t in cg.transform)
        {
            Floor f = t.GetComponent<Floor>();
            GridState s = t.GetComponent<GridState>();
            f.ID = s.ID;
            f.column = (int)s.vv.x;
            f.row = (int)s.vv.y;
            int tp = Array.IndexOf(TurningFloorIDs, f.ID);
            if (tp >= 0)
            {
                f.elementCategory = Floor.FloorCategory.Turning;
                f.turningPointID = tp + 1;
            }
            cg.gst.Add(s);
            cg.floors.Add(f);
        }
        return cg;
    }

    static Transform Mark(string name, Transform parent, float x, float z)
    {
        var t = Obj(name, parent).transform;
        t.position = new Vector3(x, 0, z);
        return t;
    }

    // ---- BattleScene2: the menu (startScene) and the battle (gamegScene, gamegContr) in one scene ----
    static void BattleScene2()
    {
        Prefabs();
        // Created first, so ClickMethod wakes before UIMainController and GemDataUser before UIController.
        var cm = MainCamera<ClickMethod>(new Vector3(0, 36.8f, -13.42f));
        cm.cuttingAudios = Blanks<AudioClip>(9);
        // zoom and pan bounds (the inspector's values are not in the repository)
        cm.minSize = 20;
        cm.maxSize = 70;
        cm.minPoint = new Vector2(-20, -20);
        cm.maxPoint = new Vector2(20, 20);
        Add<EventSystem>(null, "EventSystem", true);
        var sdk = Obj("GemDataUser");
        sdk.AddComponent<GemDataUser>();
        sdk.AddComponent<WeChatShare>();
        Add<RGSdkManager>(null, "RGSdkManager", true);

        var ui = Obj("UI").transform;
        var ads = Add<HeadlinesAds>(ui, "HeadlinesAds", true);
        ads.gameObject.AddComponent<Example>();
        var enemyGem = Obj("enemyGem");

        // the menu
        var umc = Add<UIMainController>(ui, "startScene", true);
        var menu = umc.transform;
        umc.startScene = umc.gameObject;
        umc.enemyGem = enemyGem;
        umc.soundSprite = sound;
        umc.musicSprite = music;
        umc.tips = tips;
        umc.gameModeIcons = Blanks<Sprite>(4);
        Add<Purchaser>(menu, null, true);
        Add<GameExit>(menu, null, true);
        Add<GameLimitTime>(menu, null, true);
        var sep = Add<SetupPanel>(menu);
        sep.icons = Blanks<Image>(8);
        var wsp = Shop(menu, "ShopPanel");
        umc.sp = wsp;
        var wp = Add<WelfarePanel>(menu);
        wp.wefareBtns = Blanks<GameObject>(8);
        wp.wefareMasks = Blanks<GameObject>(5);
        wp.wefareTexs = Blanks<GameObject>(6);
        wp.wefareImgs = Blanks<GameObject>(3);
        var tp = Add<TalentPanel>(menu);
        tp.talentPres = Row<Talent>(r => r.buttons = Blanks<Button>(5));
        tp.content = Obj("content", tp.transform); // the rows' container is open (the placeholder would start closed)
        for (int i = 0; i < Consts.EQUIPMENT_NUMBER; i++) // slot i is EquiTalentsState[i]
        {
            tp.equipmentCollection.Add(Add<Equipment>(tp.transform, "equipment" + i, true));
            tp.equipmentCollection[i].equipmentID = i;
        }
        Add<PermanentLifting>(menu);
        var ap = Add<AchievementPanel>(menu);
        ap.Presupposition = Row<Achievement>().gameObject;
        ap.content = Obj("content", ap.transform);
        var rp = Add<RecordPanel>(menu);
        rp.rpf = Row<RecordsPrfbae>();
        rp.rankingListBtnImages = Blanks<Image>(6);
        rp.rankingListBtnText = Blanks<Text>(6);
        rp.rankingButtons = Blanks<Image>(3); // the wave, maze and local boards (DisplaySelectionButton)
        rp.rankingButtonsText = Blanks<Text>(3);
        rp.content = Obj("content", rp.transform); // the rows' parent, shown with the panel
        Add<CreateNamePanel>(menu);
        Add<RewardPanel>(menu);
        Add<GeneratePanel>(menu);
        Add<BulletinBoardPanel>(menu);
        var chp = Add<ChallengePanel>(menu);
        chp.buttons = new Image[3];
        chp.sprites = new Sprite[2];
        var est = Add<Establish>(chp.transform); // its three pages (SwicthPanel) close with it
        est.limitSs = new Sprite[2];
        est.limits = new Image[2];
        est.times = new Image[2];
        Add<Participation>(chp.transform).challengePreset = Row<ChallengePreset>();
        var ch = Add<Challenge>(chp.transform);
        ch.createPreset = Row<CreatePreset>();
        ch.participatePreset = Row<ParticipatePreset>();
        ch.images = new Image[2];
        ch.sprites = new Sprite[2];
        Add<ChallengeSettlementPanel>(menu);
        Add<EndSettlementPanel>(menu);
        Add<ChallengeTipsPanel>(menu);
        var sblp = Add<SelfBuiltLabyrinthPanel>(menu);
        sblp.sbmdp = Row<SelfBuiltMazeDataPreset>();
        sblp.wmp = Row<WebMapPreset>();
        sblp.sp = wsp;
        sblp.btns = Blanks<Image>(4);
        sblp.texs = Blanks<Text>(4);
        sblp.localMapCollection = Add<Image>(sblp.transform, "localMapCollection");
        sblp.contentS = Obj("contentS", sblp.localMapCollection.transform); // the local list's rows
        sblp.webMapCollection = Add<Image>(sblp.transform, "webMapCollection");
        sblp.contentW = Obj("contentW", sblp.webMapCollection.transform); // the online list's rows
        sblp.MyMapCollection = Add<Image>(sblp.transform, "MyMapCollection");
        sblp.contentM = Obj("contentM", sblp.MyMapCollection.transform); // my uploads' or downloads' rows
        Add<UploadMaze>(menu);
        Add<ModifyMaze>(menu);
        Add<DefinitionBoxPanel>(sblp.transform); // the maze panel's delete box (SelfBuiltMazeDataPreset.DeleteMaze)
        var mp = Add<MailPanel>(menu);
        mp.mailBrief = Row<MailBrief>();
        mp.content = Obj("content", mp.transform);
        Add<MailDetailsPanel>(menu);
        Add<RealNameAuthenticationPanel>(menu);

        // the battle UI
        var uic = Add<UIController>(ui, "gamegScene");
        var battle = uic.transform;
        umc.gamegScene = uic.gameObject;
        uic.enemyGem = enemyGem;
        uic.tips = tips;
        uic.ubpr = Row<UpgradeBUtton>();
        uic.consts = Obj("consts", battle); // the open row of recipe buttons (CompositeButtonCreation)
        uic.buttonGroup = Blanks<Button>(13);
        uic.gemSpeed = Enumerable.Range(0, 4).Select(i => Add<Image>(battle, "gemSpeed[" + i + "]", i == 0)).ToList(); // x1 shows
        uic.bOpen = Add<Button>(battle, "bOpen"); // resume: hidden until a pause
        uic.displayUI = Add<Button>(ui, "displayUI"); // beside the battle UI that HideUI hides, shown when it is hidden
        var asp = Shop(battle, "ShopPanel (battle)");
        var recipeLabel = Obj("btn_Recipes", battle); // the recipe-book button's label, a text the language switch resets
        recipeLabel.AddComponent<Text>();
        recipeLabel.AddComponent<I18NText>().Key = "59";
        var tuic = Add<TransferUIController>(menu, null, true);
        tuic.wsp = wsp;
        tuic.asp = asp;
        Add<Information>(battle, null, true);
        Add<EnemyWave>(battle, null, true);
        Add<MonsterInformation>(battle);
        Add<FailureInterface>(battle);
        Add<RevivalPanel>(battle);
        Add<AdvertisingAwardsPanel>(battle);
        Add<AdvertisingAllSkillsPanel>(battle);
        Add<BuyGemPanel>(battle);
        Add<GemInforPanel>(battle).star1 = Blanks<Image>(3);
        var tfp = Add<TransformationPanel>(battle);
        tfp.cp = Row<ConversionPresupposition>();
        tfp.content = Obj("content", tfp.transform); // the list the rows go under (open with its panel)
        Add<AttackModePanel>(battle).attackModeConfirmText = Blanks<Text>(5);
        Add<ShortInformationDisplayPanel>(battle);
        var ip = Add<InformationPanel>(battle);
        ip.formula = Row<Formula>(r => r.node = Child(r.gameObject, "node")); // a recipe row lists its evolutions under node
        ip.evolution = Row<Evolution>();
        ip.sp = Row<SerPres>();
        ip.tipsCons = Blanks<Image>(2);
        ip.buttons = Blanks<Image>(3);
        ip.buttonTexts = Blanks<Text>(3);
        ip.content = Obj("content", ip.transform);
        var sfp = Add<SlateFormulaPanel>(battle);
        sfp.sfp = Row<SlateFormulaPreset>();
        sfp.content = Obj("content", sfp.transform);
        Add<SeriesGemstonesPanel>(battle).sp = Row<SerPres>();
        var lp = Add<LiftingPanel>(battle);
        lp.probability = Row<Probability>();
        lp.content = Obj("content", lp.transform);
        var bsp = Add<BtattleSetPanel>(battle);
        uic.setPanel = bsp.gameObject.AddComponent<Image>(); // the settings panel DisPlaySetPanel opens
        Add<RotatingLensPanel>(battle);
        Add<RotatingInterface>(battle);
        Add<IntroductionBeginnersPanel>(battle);
        // The beginner guide: its marks over the board, the text keys it shows, and the tiles it points at step by
        // step (five a round: rows z=2 and z=-2 beside the middle of the route, then four more at z=4).
        var nfgp = Add<NewFingerGuidePanel>(battle, null, true);
        nfgp.groundSelectionButton = Add<Button>(nfgp.transform, "groundSelectionButton");
        nfgp.newFingerGuideButton = Add<Button>(nfgp.transform, "newFingerGuideButton");
        nfgp.guideArrow = Add<Image>(nfgp.transform, "guideArrow");
        nfgp.guidanceInformation = Add<Text>(nfgp.transform, "guidanceInformation");
        nfgp.guideLanguage = Enumerable.Repeat("86", 15).ToArray(); // read at [0], [4] and [14]
        nfgp.guideLanguage[4] = "171";
        nfgp.guideLanguage[14] = "148";
        nfgp.guideGridID = new[] { 2, -2 }.SelectMany(z => Enumerable.Range(-11, 23).Select(x => (z + 16) * 33 + x + 17))
            .Concat(Enumerable.Range(-11, 4).Select(x => 20 * 33 + x + 17)).ToArray();
        nfgp.isNewFingerSpeed = true; // the arrow and the texts show at each wave's end from the first round
        var hpBars = Obj("enemyUIPoint", ui);

        // the battle content
        var contr = Obj("gamegContr", null, false);
        umc.gamegContr = contr;
        var gc = contr.AddComponent<GemstoneController>();
        gc.gem = Enumerable.Repeat(gem, 104).ToList(); // model ids 0..103 (GlobalManager.GetGemModelID)
        gc.enmF = new List<GameObject> { enemyFly };
        gc.enmG = new List<GameObject> { enemyLand };
        gc.stone = Enumerable.Repeat(stone, 4).ToList();
        gc.icons = new[] { "disoalyNameIcon", "choiceInfoIcon", "choiceScreIcon", "lowerLeftQuarter", "gemInformation", "StatisticalInformationIcon",
            "StatisticalInformationPanel", "GuidancePresuppositionIcon", "DeathPauseDisplayIcon", "GemsTheWallDisPlayIcon", "GemTextPromptIcon" }
            .Select(n => { var i = Add<Image>(bsp.transform, n, true); typeof(BtattleSetPanel).GetField(n).SetValue(bsp, i); return i; }).ToList(); // the panel's ticks
        gc.turningset = Blanks<Floor>(8);
        gc.groundS = Enumerable.Range(1, 3).Select(i => Obj("ground" + i, contr.transform, false)).ToList();
        gc.enemyHpPar = hpBar;
        gc.enemyUIPoint = hpBars;
        gc.gemGoldPar = goldText;
        gc.gemName = gemName;
        gc.sign = sign;
        gc.gridSelection = gridSelection;
        gc.basePreset = basePreset;
        gc.guidePreset = guidePreset;
        gc.SkillEffects = skillEffects;
        gc.globleUnit = Add<Unit>(contr.transform, "globleUnit", true);
        var cg = Board(contr.transform);
        gc.cg = cg;
        gc.gst = cg.floors.ToList();
        gc.turningPointSet = Blanks<Transform>(10);
        gc.turningPointSet[0] = Mark("spawn", contr.transform, -12, 18); // beyond turning point 1
        gc.turningPointSet[9] = Mark("base", contr.transform, 18, -12);  // beyond turning point 8
    }

    static ShopPanel Shop(Transform parent, string name)
    {
        var sp = Add<ShopPanel>(parent, name);
        sp.Presets = new List<GameObject> { Row<Commodity>().gameObject, Row<StoneSkin>().gameObject,
            Row<MazeSkin>().gameObject, Row<GroundSkin>().gameObject, Row<GreenLeaf>().gameObject };
        sp.shopButtonS = Blanks<Image>(6);
        sp.content = Obj("content", sp.transform);
        return sp;
    }

    // ---- EditingScenes: the maze editor ----
    static void EditingScenes()
    {
        Prefabs();
        var cmo = MainCamera<CameraMobility>(new Vector3(0, 30, -24.2f));
        cmo.visualTrans = new List<Vector3> { new Vector3(0, 36.8f, -13.42f), new Vector3(0, 30, -24.2f), new Vector3(0, 40, 2.26f) };
        cmo.visualRants = new List<Vector3> { new Vector3(67.5f, 0, 0), new Vector3(45, 0, 0), new Vector3(90, 0, 0) };
        cmo.minMovingRange = new Vector2(-20, -20);
        cmo.maxMovingRange = new Vector2(20, 20);
        cmo.camZoomRange = new Vector2(20, 70);
        Add<EventSystem>(null, "EventSystem", true);
        var ui = Obj("UI").transform;
        var cui = Add<CanvasUI>(ui, "CanvasUI", true);
        cui.tips = tips;
        cui.mazePreservationPanel = Add<Image>(cui.transform, "mazePreservationPanel"); // the save panel, closed
        cui.displayMazeName = Add<Text>(cui.mazePreservationPanel.transform, "displayMazeName", true);
        cui.mazeName = Add<InputField>(cui.mazePreservationPanel.transform, "mazeName", true);
        var ec = Add<EditingController>(null, "EditingController", true);
        ec.soundSprite = sound;
        ec.musicSprite = music;
        ec.stoneModels = Enumerable.Repeat(stone, 4).ToList();
        ec.gridSelection = gridSelection;
        ec.cg = Board(ec.transform);
    }

    // ---- LoadingScene: the spinner, and Navigate, which goes on to GlobalManager.loadingSceneName ----
    static void LoadingScene()
    {
        var ui = Obj("UI").transform;
        Add<LoadingImage>(ui, "LoadingImage", true);
        Add<Navigate>(ui, "Navigate", true);
    }

    // ---- ActivityScene: the operator's gift-code tool (ActivityController; no game code refers to it) ----
    static void ActivityScene()
    {
        var ui = Obj("UI").transform;
        Add<ActivityController>(ui, "ActivityController", true);
    }
}
