/*
 * Drives a scripted run of the game: it builds the scene with Scene.build, steps it in frames of
 * 0.1 s, feeds clicks and back-key presses, and makes the calls a menu or panel would make,
 * printing each result stamped with the run's clock. frames is the only place where time moves.
 * After every frame it scans for monsters, containers and clouds, reporting each once when it
 * first appears and once when it compares equal to null. click and back each run one frame after
 * their input so that it gets handled. The steps in Main depend on their order, since each reads
 * state the earlier ones left.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the scene, runs its frames, presses the mouse on what it shows,
/// and prints a line for each thing that happens. The calls that the game's UI would make (a
/// menu, the shop, the trap's panel) are made here where they are due.
/// </summary>
public static class Program {
    static Scene s;
    static float clock;
    /// <summary>
    /// Maps each watched object to its printed name; an entry stays until the object compares equal
    /// to null, which is how its removal is noticed.
    /// </summary>
    static Dictionary<Object, string> seen = new Dictionary<Object, string>();

    /// <summary>
    /// Rounds clock to one decimal, so the drift from adding 0.1f again and again does not show,
    /// e.g. "[2.5s] ".
    /// </summary>
    static void say(string what) {
        System.Console.WriteLine("[" + clock.ToString("0.0") + "s] " + what);
    }

    /// <summary>Runs frames of a tenth of a second, telling what comes into the scene and goes.</summary>
    static void frames(int n) {
        for (int k = 0; k < n; k++) {
            Engine.Frame(0.1f);
            clock += 0.1f;
            foreach (MonsterJump m in Object.FindObjectsOfType<MonsterJump>())
                watch(m, "monster " + m.monsterName, "jumps up at cell " + m.GetComponent<TileObject>().i + "," + m.GetComponent<TileObject>().j);
            foreach (Container c in Object.FindObjectsOfType<Container>())
                watch(c, "container", "placed at cell " + c.GetComponent<TileObject>().i + "," + c.GetComponent<TileObject>().j);
            foreach (Cloud c in Object.FindObjectsOfType<Cloud>())
                watch(c, "cloud", "appears at " + c.transform.position);
            // The keys are copied with ToList before anything is removed, since removing from a
            // Dictionary while enumerating its keys throws.
            foreach (Object o in seen.Keys.Where(o => o == null).ToList()) {
                say(seen[o] + " is gone");
                seen.Remove(o);
            }
        }
    }

    static void watch(Object o, string name, string what) {
        if (!seen.ContainsKey(o)) {
            seen[o] = name;
            say(name + " " + what);
        }
    }

    static void click(GameObject o) {
        // The world position goes through Camera.main, the camera that Manager uses to turn the
        // mouse back into a world point for Physics2D.OverlapPoint, so only a Collider2D there is
        // hit.
        Engine.Click(Camera.main.WorldToScreenPoint(o.transform.position));
        // One frame runs because Manager reads the mouse in Update.
        frames(1);
    }

    static void back() {
        // Manager's back key hides the last BackHide if BackHide.isBack, else presses the last
        // BackButton; the frame lets Update see the key.
        Engine.Back();
        frames(1);
    }

    static string cells(MapLayer layer) {
        string list = "";
        // Every cell is visited, so an object spanning several cells is listed once per cell,
        // because MapLayer.fill writes it into each cell of its footprint.
        for (int i = 0; i < layer.tileMap.lines; i++)
            for (int j = 0; j < layer.tileMap.cols; j++)
                if (layer.getObject(i, j) != null)
                    list += " " + layer.getObject(i, j).name + "@" + i + "," + j;
        return list;
    }

    public static void Main() {
        s = Scene.build();
        frames(1);
        Castle castle = s.castles.get();
        // PlayerPrefs.GetInt gives -1 here when no ActualCastle value is stored.
        say("castle " + castle.name + " (id " + s.castles.actualCastle[0] + ") made; stored castle was " + PlayerPrefs.GetInt("ActualCastle", -1));
        frames(2);
        say("bake finished: " + s.castles.bakeFinished());
        say("main menu: cellar shown " + castle.floors[1].gameObject.activeSelf + ", ground base shown " + castle.floors[0].baseSprite.activeSelf
            + ", flag shown " + (castle.GetComponentInChildren<HideInEdit>() != null) + ", camera size " + Camera.main.orthographicSize + " at " + Camera.main.transform.position);
        // CastleScreenManager.isEdit is a shared static flag; it is set before toEditMenu and
        // cleared before toMainMenu, in step with the menu being changed to.
        CastleScreenManager.isEdit = true;
        s.castles.toEditMenu();
        say("edit menu: cellar base shown " + castle.floors[1].baseSprite.activeSelf + ", flag shown " + (castle.GetComponentInChildren<HideInEdit>() != null));
        castle.setFloor(1);
        say("floor 1 alone: ground shown " + castle.floors[0].gameObject.activeSelf + ", cellar shown " + castle.floors[1].gameObject.activeSelf);
        CastleScreenManager.isEdit = false;
        s.castles.toMainMenu();

        MapLayer floor = castle.floors[0].GetComponentInChildren<MapLayer>();
        // placeObject does not call validObject, so the cell is picked by hand: the ground floor
        // is 4 by 4 cells and its throne sits at 1,1.
        floor.placeObject(Object.Instantiate(Resources.Load<GameObject>("Objects/Tiles/Bed")).GetComponent<TileObject>(), 2, 2, 0);
        say("bed placed; castle layout:" + cells(floor));
        MemoryStream binary = new MemoryStream();
        s.castles.toBinary(new BinaryWriter(binary));
        say("castle written to binary: " + binary.Length + " bytes");
        // The stream is rewound so that the reader starts at the first byte written and not at the
        // end.
        binary.Position = 0;
        s.castles.setSecCastle(1, new BinaryReader(binary));
        say("second castle " + s.castles.get().name + " (id " + s.castles.actualCastle[1] + ") shown; layout:" + cells(s.castles.get().floors[0].GetComponentInChildren<MapLayer>()));
        // Waits at most five frames, 0.5 s, and stops early once the bake has finished.
        for (int k = 0; k < 5 && !s.castles.bakeFinished(); k++)
            frames(1);
        say("player's castle " + s.castles.get().name + " (id " + s.castles.actualCastle[0] + ") back, baked " + s.castles.bakeFinished());

        // Steps 1 to 3 of Scene's tutorial wait on the roulette screen, the Tower castle and the
        // Gem item, which the lines below bring about in that order; each is followed by eight
        // frames, 0.8 s, longer than the tutorial's 0.5 s delay.
        if (!TutorialManager.isFinish()) {
            frames(1);
            say("tutorial: \"" + s.tutorialText.text + "\", next shown " + s.next.gameObject.activeSelf + ", shop button locked " + !s.shopButton.GetComponent<UnityEngine.UI.Button>().interactable);
            frames(3);
            say("arrow at " + TutorialManager.getStep().arrow.transform.position);
            // Next carries a BackButton, so this back press reaches it when BackHide.isBack is
            // false.
            back();
            frames(8);
            say("tutorial: \"" + s.tutorialText.text + "\"");
            click(s.rouletteButton);
            say("roulette screen shown " + s.roulette.activeSelf);
            back();
            frames(8);
            say("tutorial: \"" + s.tutorialText.text + "\"");
            // Making Tower available is what step 2's waitCastle names.
            CastleAttrs.get("Tower").avalible = true;
            frames(8);
            say("Tower unlocked; tutorial: \"" + s.tutorialText.text + "\"");
            ItemsAttrs.get("Gem").count++;
            frames(8);
            say("gem got; tutorial: \"" + s.tutorialText.text + "\"");
            click(s.castles.get().floors[0].GetComponentInChildren<TileObject>().gameObject);
            frames(8);
            say("tile selected: " + s.manager.getSelect().name + "; tutorial finished " + TutorialManager.isFinish() + ", shop button unlocked " + s.shopButton.GetComponent<UnityEngine.UI.Button>().interactable);
        }

        frames(1);
        say("Anna's new-mission marker shown " + s.anna.transform.GetChild(0).gameObject.activeSelf + ", Bob's " + s.bob.transform.GetChild(0).gameObject.activeSelf);
        click(s.anna);
        say("mission screen: \"" + s.missionText.text + "\"");
        back();
        say("back: mission screen shown " + s.missions.activeSelf);
        click(s.bob);
        say("Bob clicked: mission screen shown " + s.missions.activeSelf);
        click(s.statue);
        say("statue shaken to " + s.statue.transform.position);
        frames(6);
        say("statue back at " + s.statue.transform.position);
        click(s.rouletteButton);
        say("roulette screen shown " + s.roulette.activeSelf);
        back();

        // Money starts at 100, while Lake costs 50 and Cave costs 500, so the printed lock states
        // and money show how each buy went.
        foreach (string name in new string[] { "Lake", "Cave" }) {
            if (s.maps.isLocked(name))
                s.maps.buy(name);
            say("map " + name + " locked " + s.maps.isLocked(name) + "; money " + s.game.GetComponent<Money>().money);
        }
        frames(20);
        // The sign's onClick selects Meadow and then calls showMap with no name, in the order
        // Scene added the two listeners.
        click(s.mapSign);
        Map map = Object.FindObjectsOfType<Map>()[0];
        say("map " + s.maps.getMapName() + " shown");
        MainCamera.setSize(2);
        MainCamera.teleport(map.objects.tileMap.tileToPoint(0, 0) + map.objects.tileMap.tileToOffset(3, 3));
        // The castle goes on the cell that the Map names for it, with rotation 0; the castle's map
        // tile is 3 lines by 5 cols.
        s.castles.placeOnMap(map.objects, map.castleI, map.castleJ, 0);
        CastleRender render = map.GetComponentInChildren<CastleRender>();
        say("castle on the map at " + render.transform.position + ", cell " + map.castleI + "," + map.castleJ + ", scale " + render.transform.localScale);
        frames(2);
        // A chest may not have spawned yet, so the click is skipped when none is found.
        Container chest = Object.FindObjectsOfType<Container>().FirstOrDefault();
        if (chest != null) {
            click(chest.gameObject);
            say("reward screen: \"" + s.rewardTitle.text + "\"; money " + s.game.GetComponent<Money>().money + ", gems " + ItemsAttrs.get("Gem").count);
            back();
        }
        frames(30);
        MonsterJump monster = Object.FindObjectsOfType<MonsterJump>().FirstOrDefault();
        if (monster != null) {
            click(monster.gameObject);
            say("hunt screen: " + s.huntText.text);
            back();
        }
        // While active, the bait is the one BaitManager.inUse returns; by BaitManager's rule, type
        // 3 aims at rarity 5, which is the Phoenix's rarity in Scene.
        s.bait.SetActive(true);
        say("bait of type 3 in use");
        frames(105);
        s.bait.SetActive(false);

        HuntCabinObject trap = map.GetComponentInChildren<HuntCabinObject>();
        // The trap fills on the wall clock.
        System.Threading.Thread.Sleep(200);
        click(trap.gameObject);
        frames(5);
        say("trap selected: " + map.GetComponent<AreaMap>().areaMap.GetComponentsInChildren<TileObject>().Length + " area tiles shown; trap full " + trap.complete());
        int slimes = MonsterAttrs.get("Slime").count;
        trap.unload();
        say("trap unloaded: slimes " + slimes + " -> " + MonsterAttrs.get("Slime").count + ", trap full " + trap.complete());
        s.maps.exitMap();
        frames(1);
        say("map left: maps in the scene " + Object.FindObjectsOfType<Map>().Length);
        s.maps.showMap("Meadow");
        s.maps.showMap();
        frames(1);
        say("map shown again; its trap full " + Object.FindObjectsOfType<HuntCabinObject>()[0].complete());

        s.castles.set(1);
        frames(2);
        say("castle set to " + s.castles.get().name);
        // The panel's width drops from 300 to 100, below the AutoHideChilds minWidth of 200 set in
        // Scene.
        s.panel.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 40);
        frames(1);
        say("panel narrowed: its children shown " + s.panel.transform.GetChild(0).gameObject.activeSelf);
        Engine.Quit();
        say("quit: values saved to " + PlayerPrefs.file);
    }
}
