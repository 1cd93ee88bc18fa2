/*
 * Builds the game's scene in code. A bed, a throne, two castles, the castle's map tile, a chest, a
 * cloud, two jumping monsters and one map are made as inactive prefabs and registered with
 * Resources under their paths. Then the live objects are made under one inactive root and wired to
 * each other and to those prefabs. Small helpers make objects, sprites, tiles, layers, floors,
 * screens, buttons and steps, each returning the component the caller wires next. Nothing under
 * the root wakes until build activates it at the end, so the fields set here are in place before
 * Awake runs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene that Unity would load: the game's components with what its inspector holds, and the
/// prefabs of its Resources folder. It is built inactive and then woken, as a loaded scene is.
/// </summary>
public class Scene {
    /// <summary>
    /// Handles that Program reads and clicks: scene objects, the managers, and the tutorial's and
    /// screens' texts.
    /// </summary>
    public GameObject root, camera, game, bait, shopButton, rouletteButton, anna, bob, statue, mapSign;
    public Castles castles;
    public Maps maps;
    public Manager manager;
    public ContainerManager containers;
    public TutorialManager tutorial;
    public Button next, yes;
    public Text tutorialText;
    public GameObject missions, reward, roulette, hunt, panel;
    public Text missionText, rewardTitle, huntText;

    /// <summary>
    /// A parentless object is created inactive, so it and everything later put under it stay
    /// asleep; this keeps prefabs unwoken and holds back the scene's Awake calls until the root is
    /// activated. SetParent with false keeps the local position set next.
    /// </summary>
    static GameObject make(string name, Transform parent, float x = 0, float y = 0) {
        GameObject g = new GameObject(name);
        if (parent == null)
            g.SetActive(false);
        else
            g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    static GameObject sprite(string name, Transform parent, float x = 0, float y = 0) {
        GameObject g = make(name, parent, x, y);
        g.AddComponent<SpriteRenderer>();
        return g;
    }

    /// <summary>
    /// Registers g under path for Resources.Load and returns its T component; Instantiate of that
    /// path then copies g.
    /// </summary>
    static T prefab<T>(string path, GameObject g) where T : Component {
        Resources.Register(path, g);
        return g.GetComponent<T>();
    }

    /// <summary>
    /// Sets the cell that MapLayer.take reads when its layer wakes, so a tile made under a layer is
    /// placed there at its own i, j.
    /// </summary>
    static TileObject tile(string name, Transform parent, int i, int j) {
        TileObject t = sprite(name, parent).AddComponent<TileObject>();
        t.i = i;
        t.j = j;
        return t;
    }

    /// <summary>
    /// tileMap is set while the parent is still inactive, before the layer can wake, since take
    /// sizes its grid from tileMap's lines and cols.
    /// </summary>
    static T layer<T>(string name, Transform parent, TileMap map) where T : MapLayer {
        T l = make(name, parent).AddComponent<T>();
        l.tileMap = map;
        return l;
    }

    /// <summary>
    /// Children are added in a fixed order, Base at index 0 and the Objects layer at index 1, and
    /// castle() relies on that through GetChild(1).
    /// </summary>
    static CastleFloor floor(string name, Transform castle, float y, int lines, string preName) {
        GameObject f = make(name, castle, 0, y);
        CastleFloor cf = f.AddComponent<CastleFloor>();
        cf.baseSprite = sprite("Base", f.transform);
        TileMap map = f.AddComponent<TileMap>();
        map.lines = lines;
        map.cols = 4;
        TileMapLayer objects = layer<TileMapLayer>("Objects", f.transform, map);
        // Each floor's prefix joins the castle name and the floor number, e.g. "Keep0." for Keep's
        // ground floor and "Keep1." for its cellar.
        objects.gameObject.AddComponent<MapPersistence>().preName = preName;
        return cf;
    }

    /// <summary>A castle of two floors: the ground with a throne, a flag and a dragonport, and a cellar.</summary>
    static void castle(string name) {
        GameObject c = make(name, null);
        Castle castle = c.AddComponent<Castle>();
        CastleFloor ground = floor("Ground", c.transform, 0, 4, name + "0.");
        // GetChild(1) is the ground floor's Objects layer; the throne gets a Collider2D so that
        // OverlapPoint can find it when clicked.
        tile("Throne", ground.transform.GetChild(1), 1, 1).gameObject.AddComponent<Collider2D>();
        sprite("Flag", ground.transform, 0, 2).AddComponent<HideInEdit>();
        castle.heliport = make("Dragonport", ground.transform, 3, 0).AddComponent<Dragonport>();
        make("Dragon", castle.heliport.transform).AddComponent<Dragon>();
        // The cellar sits 3 units below the ground floor and holds 2 lines of 4 cells.
        CastleFloor cellar = floor("Cellar", c.transform, -3, 2, name + "1.");
        cellar.underground = true;
        cellar.showBase = false;
        castle.floors = new CastleFloor[] { ground, cellar };
        castle.hasUnderground = true;
        castle.cameraSize = 3;
        prefab<Castle>("Objects/Castles/" + name, c);
    }

    /// <summary>
    /// Fills one monster's values; e.g. Phoenix gets rarity 5, huntSpeed 5, and a value and start
    /// value of 500.
    /// </summary>
    static MonsterValues monster(string name, MonsterSection section, bool aquatic, int rarity, int value) {
        MonsterValues m = new MonsterValues();
        m.name = name;
        m.section = section;
        m.aquatic = aquatic;
        m.day = m.night = true;
        m.rarity = rarity;
        m.value = m.startValue = value;
        m.huntSpeed = rarity;
        m.capacity = 30;
        return m;
    }

    static TileObject jumper(string name, float length) {
        TileObject t = tile(name, null, 0, 0);
        t.gameObject.AddComponent<Collider2D>();
        MonsterJump jump = t.gameObject.AddComponent<MonsterJump>();
        jump.monsterName = name;
        jump.sprite = make("Sprite", t.transform);
        jump.sprite.AddComponent<Animator>().length = length;
        return prefab<TileObject>("Objects/Tiles/" + name, t.gameObject);
    }

    /// <summary>
    /// A map of 8×8 cells: water in a corner, area tiles on every cell, and a trap on the objects
    /// layer; it spawns containers, jumping and legendary monsters and clouds.
    /// </summary>
    static void map(string name, Cloud cloud, TileObject monster, TileObject legend) {
        // Built at y 20 with no parent, so the map prefab is inactive.
        GameObject m = make(name, null, 0, 20);
        Map map = m.AddComponent<Map>();
        map.name = name;
        TileMap tiles = m.AddComponent<TileMap>();
        tiles.lines = tiles.cols = 8;
        m.AddComponent<AutoLayer>().layerID = "Map";
        MonsterMap monsters = m.AddComponent<MonsterMap>();
        AreaMap area = m.AddComponent<AreaMap>();
        monsters.waterMap = layer<SimpleMapLayer>("Water", m.transform, tiles);
        // k/2 and k%2 walk a 2 by 2 block from 6,6: k = 0 to 3 give 6,6, 6,7, 7,6 and 7,7, the
        // corner at the highest line and column of the 8 by 8 map.
        for (int k = 0; k < 4; k++)
            tile("Water", monsters.waterMap.transform, 6 + k / 2, 6 + k % 2);
        area.areaMap = layer<SimpleMapLayer>("Area", m.transform, tiles);
        // k/8 and k%8 cover all 64 cells once each, e.g. k = 10 gives 1,2.
        for (int k = 0; k < 64; k++)
            tile("Area", area.areaMap.transform, k / 8, k % 8);
        TileMapLayer objects = layer<TileMapLayer>("Objects", m.transform, tiles);
        objects.gameObject.AddComponent<MapPersistence>().preName = name + ".";
        // The Map and the AreaMap share this one objects layer.
        map.objects = area.objectsMap = objects;
        // The trap tile sits at 4,1; the cabin's i, j, lines and cols set below are
        // HuntCabinObject's own fields, separate from the tile's cell.
        TileObject trap = tile("Trap", objects.transform, 4, 1);
        trap.gameObject.AddComponent<Collider2D>();
        // One rotation with a Look child gives placeObject a look to switch on; with no rotations
        // it skips that step.
        trap.rotations = new TileObject.Rotation[] { new TileObject.Rotation() };
        trap.rotations[0].o = make("Look", trap.transform);
        trap.rotations[0].o.AddComponent<Animator>();
        HuntCabinObject cabin = trap.gameObject.AddComponent<HuntCabinObject>();
        cabin.o = trap;
        cabin.i = cabin.j = 1;
        cabin.lines = cabin.cols = 3;
        cabin.huntSpeed = 600;
        MonsterJumpGenerator jumps = m.AddComponent<MonsterJumpGenerator>();
        jumps.monsterBase = monster;
        jumps.objects = objects;
        jumps.minDelay = 1;
        jumps.maxDelay = 2;
        LendaryMonsterGenerator legends = m.AddComponent<LendaryMonsterGenerator>();
        legends.lendaries = new TileObject[] { legend };
        legends.onlyDaylendaries = legends.onlyNightlendaries = new TileObject[0];
        legends.objects = objects;
        legends.prob = 0.1f;
        CloudGenerator clouds = m.AddComponent<CloudGenerator>();
        clouds.baseCloud = new Cloud[] { cloud };
        clouds.map = tiles;
        clouds.minSpeed = clouds.maxSpeed = 4;
        clouds.minInterval = 4;
        clouds.maxInterval = 6;
        m.AddComponent<HuntCabinsMap>().map = objects;
        m.GetComponent<AutoLayer>().updateLayers();
        prefab<Map>("Objects/Maps/" + name, m);
    }

    /// <summary>
    /// Every screen gets a BackHide for Manager's back key to hide, and a Text child passed out
    /// through text for Program to read.
    /// </summary>
    static T screen<T>(string name, Transform parent, out Text text) where T : Component {
        GameObject s = make(name, parent);
        s.AddComponent<BackHide>();
        text = make("Text", s.transform).AddComponent<Text>();
        return s.AddComponent<T>();
    }

    static Button button(string name, Transform parent) {
        Button b = make(name, parent).AddComponent<Button>();
        b.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(2, 1);
        return b;
    }

    /// <summary>
    /// The step's text is a TextLang key, not the string shown.
    /// </summary>
    static Step step(string text, int waitMode) {
        Step s = new Step();
        s.text = new TextLang();
        s.text.key = text;
        s.waitMode = waitMode;
        return s;
    }

    /// <summary>
    /// Prefabs are made and registered first, then the scene under one inactive root. Globals.npcs
    /// is static, so it is filled before any Awake runs. Activating the root at the end wakes the
    /// whole scene at once.
    /// </summary>
    public static Scene build() {
        Scene s = new Scene();
        // The Bed prefab gets no Collider2D, unlike the Throne.
        TileObject bed = tile("Bed", null, 0, 0);
        prefab<TileObject>("Objects/Tiles/Bed", bed.gameObject);
        prefab<TileObject>("Objects/Tiles/Throne", tile("Throne", null, 0, 0).gameObject).gameObject.AddComponent<Collider2D>();
        castle("Keep");
        castle("Tower");
        // The castle's tile on a map covers 3 lines by 5 cols; its Render look carries the
        // CastleRender that Program reads.
        TileObject onMap = tile("Castle", null, 0, 0);
        onMap.lines = 3;
        onMap.cols = 5;
        onMap.rotations = new TileObject.Rotation[] { new TileObject.Rotation() };
        onMap.rotations[0].o = make("Render", onMap.transform);
        onMap.rotations[0].o.AddComponent<Renderer>();
        onMap.rotations[0].o.AddComponent<CastleRender>();
        prefab<TileObject>("Objects/Tiles/Castle", onMap.gameObject);
        TileObject chest = tile("Chest", null, 0, 0);
        chest.gameObject.AddComponent<Collider2D>();
        Container container = chest.gameObject.AddComponent<Container>();
        // One reward: 50 money and 1 Gem.
        container.rewards = new MissionRewardAttr[] { new MissionRewardAttr() };
        container.rewards[0].money = 50;
        container.rewards[0].item = "Gem";
        container.rewards[0].count = 1;
        prefab<TileObject>("Objects/Tiles/Chest", chest.gameObject);
        GameObject c = make("Cloud", null);
        Cloud cloud = c.AddComponent<Cloud>();
        cloud.origin = make("Origin", c.transform, 1, 0);
        sprite("Sprite", c.transform);
        prefab<Cloud>("Objects/Clouds/Cloud", c);
        map("Meadow", cloud, jumper("Slime", 2), jumper("Phoenix", 5));

        s.root = make("Scene", null);
        Transform r = s.root.transform;
        // Set back along z at -10, while every other object made here sits at z 0.
        s.camera = make("Main Camera", r);
        s.camera.transform.localPosition = new Vector3(0, 0, -10);
        s.camera.AddComponent<Camera>();
        s.camera.AddComponent<MainCamera>();

        GameObject game = s.game = make("Game", r);
        game.AddComponent<Globals>();
        // Missions are indexed by each DialogButton's i: 0 for Anna and 1 for Bob, whose string is
        // empty.
        Globals.npcs.missions = new string[] { "Bring 3 slimes", "" };
        CastleAttrs castles = game.AddComponent<CastleAttrs>();
        // Keep is available and Tower is not; CastleAttrs.Awake gives each castle its index as id,
        // so Keep is 0 and Tower is 1.
        castles.castlesAttrs = new CastleValues[] { new CastleValues(), new CastleValues() };
        castles.castlesAttrs[0].name = "Keep";
        castles.castlesAttrs[0].avalible = true;
        castles.castlesAttrs[0].originOffset = new Vector3(0, -1, 0);
        castles.castlesAttrs[1].name = "Tower";
        MonsterAttrs monsters = game.AddComponent<MonsterAttrs>();
        monsters.monstersAttrs = new MonsterValues[] {
            monster("Slime", MonsterSection.Forest, false, 1, 10), monster("Frog", MonsterSection.Forest, true, 2, 20),
            monster("Goat", MonsterSection.Mountain, false, 1, 10), monster("Phoenix", MonsterSection.Legend, false, 5, 500) };
        monsters.rarityProbs = new int[] { 0, 5, 2, 1, 1, 0 };
        ItemsAttrs items = game.AddComponent<ItemsAttrs>();
        items.items = new ItemValues[] { new ItemValues() };
        items.items[0].name = "Gem";
        Money money = game.AddComponent<Money>();
        money.money = 100;
        money.max = 100000;
        game.AddComponent<AudioSource>();
        Sounds sounds = game.AddComponent<Sounds>();
        sounds.buySellSucess = new AudioClip();
        sounds.buySellSucess.name = "buy";
        sounds.buySellFailed = new AudioClip();
        sounds.buySellFailed.name = "fail";
        s.bait = make("Bait", r);
        // Turned off before the root wakes, so OnEnable does not run and BaitManager.inUse stays
        // null until Program enables the bait.
        s.bait.AddComponent<BaitManager>().type = 3;
        s.bait.SetActive(false);

        GameObject input = make("Input", r);
        s.manager = input.AddComponent<Manager>();
        s.containers = input.AddComponent<ContainerManager>();
        s.containers.containerBase = chest;
        s.containers.spawnDelay = 3;
        s.castles = make("Castles", r).AddComponent<Castles>();
        s.castles.castleObject = onMap;
        s.maps = make("Maps", r).AddComponent<Maps>();
        s.maps.mapsAttrs = new MapValues[] { new MapValues(), new MapValues(), new MapValues() };
        string[] names = { "Meadow", "Lake", "Cave" };
        int[] prices = { 0, 50, 500 };
        // Only Meadow starts unlocked, since k > 0 fails only for k = 0; the starting 100 money
        // covers Lake's 50 but not Cave's 500.
        for (int k = 0; k < 3; k++) {
            s.maps.mapsAttrs[k].name = names[k];
            s.maps.mapsAttrs[k].isLocked = k > 0;
            s.maps.mapsAttrs[k].price = prices[k];
        }

        GameObject hud = make("Hud", r);
        // Shop is the Hud's child 0 and Map its child 1, the index that step 1's onlyActiveChild
        // names; Panel follows as child 2.
        s.shopButton = button("Shop", hud.transform).gameObject;
        button("Map", hud.transform);
        s.panel = make("Panel", hud.transform);
        s.panel.AddComponent<RectTransform>().sizeDelta = new Vector2(300, 40);
        // The panel starts 300 wide, above the minWidth of 200.
        s.panel.AddComponent<AutoHideChilds>().minWidth = 200;
        make("Coins", s.panel.transform);
        make("Gems", s.panel.transform);

        s.tutorial = make("Tutorial", r).AddComponent<TutorialManager>();
        Transform t = s.tutorial.transform;
        s.tutorial.manager = s.manager;
        s.tutorial.screen = make("Screen", t);
        s.tutorial.screen.AddComponent<RectTransform>();
        s.tutorialText = s.tutorial.text = make("Text", t).AddComponent<Text>();
        s.next = button("Next", t);
        s.next.gameObject.AddComponent<BackButton>();
        // Next advances the tutorial through nextStep, and its BackButton lets Manager's back key
        // reach it.
        s.next.onClick.AddListener(s.tutorial.nextStep);
        s.tutorial.nextButton = s.next.gameObject;
        s.tutorial.background = make("Background", t);
        s.yes = button("Yes", t);
        // Yes sends the tutorial a "Yes" message instead of calling a method.
        s.yes.onClick.AddListener(() => s.tutorial.SendMessage("Yes"));
        s.tutorial.delay = 0.5f;
        s.tutorial.arrowDelay = 0.3f;

        s.rouletteButton = make("Roulette", r, 6, 3);
        s.rouletteButton.AddComponent<Collider2D>();
        s.rouletteButton.AddComponent<RouletteButton>();
        s.anna = make("Anna", r, 6, 1);
        s.bob = make("Bob", r, 6, -1);
        for (int k = 0; k < 2; k++) {
            GameObject npc = k == 0 ? s.anna : s.bob;
            npc.AddComponent<Collider2D>();
            DialogButton dialog = npc.AddComponent<DialogButton>();
            // dialog.i is the NPC's index into Globals.npcs.missions; its New marker is child 0,
            // which Program reads.
            dialog.i = k;
            dialog.dialogNew = make("New", npc.transform);
        }
        s.statue = make("Statue", r, 6, -3);
        s.statue.AddComponent<Collider2D>();
        s.statue.AddComponent<Shake>();
        s.statue.AddComponent<ClickTile>();
        s.mapSign = make("Map sign", r, -6, 3);
        s.mapSign.AddComponent<Collider2D>();
        MapButton sign = s.mapSign.AddComponent<MapButton>();
        // The two listeners run in the order added: Meadow is chosen, then showMap is called with
        // no name.
        sign.onClick = new UnityEngine.Events.UnityEvent();
        sign.onClick.AddListener(() => s.maps.showMap("Meadow"));
        sign.onClick.AddListener(s.maps.showMap);
        s.missions = screen<MissionScreen>("Missions", r, out s.missionText).gameObject;
        s.missions.GetComponent<MissionScreen>().mission = s.missionText;
        s.reward = screen<RewardScreen>("Reward", r, out s.rewardTitle).gameObject;
        s.reward.GetComponent<RewardScreen>().title = s.rewardTitle;
        s.reward.GetComponent<RewardScreen>().reward = make("Reward", s.reward.transform).AddComponent<Text>();
        s.roulette = screen<RouletteScreen>("Roulette screen", r, out Text unused).gameObject;
        s.hunt = screen<MonsterCatchManager>("Hunt", r, out s.huntText).gameObject;
        s.hunt.GetComponent<MonsterCatchManager>().monster = s.huntText;

        GameObject arrow = make("Arrow", t);
        arrow.AddComponent<Arrow>().target = s.next.gameObject;
        arrow.GetComponent<Arrow>().yOffset = 1;
        GameObject hole = make("Hole", t);
        hole.AddComponent<RectTransform>().sizeDelta = new Vector2(4, 4);
        // Five steps with waitMode 0 to 4; the fields set below give step 0 its arrow and rect,
        // and steps 1 to 3 what they wait on.
        s.tutorial.steps = new Step[] { step("tutorialHello", 0), step("tutorialRoulette", 1), step("tutorialCastle", 2),
            step("tutorialItem", 3), step("tutorialSelect", 4) };
        s.tutorial.steps[0].arrow = arrow;
        s.tutorial.steps[0].rect = hole.GetComponent<RectTransform>();
        s.tutorial.steps[1].waitActive = s.roulette;
        s.tutorial.steps[1].onlyActive = hud;
        s.tutorial.steps[1].onlyActiveChild = 1;
        s.tutorial.steps[2].waitCastle = "Tower";
        s.tutorial.steps[3].waitItem = "Gem";

        // Activating the root wakes the scene, Awake first as in Unity; the screens and the arrow
        // are turned off only after that, so they have woken but start hidden.
        s.root.SetActive(true);
        foreach (GameObject shown in new GameObject[] { s.missions, s.reward, s.roulette, s.hunt, arrow })
            shown.SetActive(false);
        return s;
    }
}
