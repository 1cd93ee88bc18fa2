/*
 * Checks the map side of the game: buying maps, showing and leaving one, chests, jumping monsters
 * and how they are picked, bait and legendary spawns, traps, the area footprint and clouds. Each
 * test starts through Play; most open Meadow with showMap, which also zooms the camera and moves
 * it to tile (3,3), then advance time with run, 0.1 s a frame, and click world points through the
 * camera.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : Play {
    [Fact]
    public void BuyUnlocksWhenPaidAndMapsShowAndExit() {
        start();
        TextWriter output = System.Console.Out;
        StringWriter console = new StringWriter();
        // Output is captured only around the two purchases, so Cave's failure message can be
        // searched below; the old writer is back before any assert.
        System.Console.SetOut(console);
        s.maps.buy("Cave");
        s.maps.buy("Lake");
        System.Console.SetOut(output);
        Assert.True(s.maps.isLocked("Cave"));
        Assert.False(s.maps.isLocked("Lake"));
        Assert.Equal(50, s.game.GetComponent<Money>().money);
        Assert.Contains("plays fail", console.ToString());
        Engine.Quit();
        start();
        Assert.False(s.maps.isLocked("Lake"));
        s.maps.showMap("Meadow");
        // Naming a map alone creates no Map; the call with no argument then shows the named one.
        Assert.Empty(Object.FindObjectsOfType<Map>());
        s.maps.showMap();
        Assert.Equal("Meadow", s.maps.getMapName());
        s.maps.exitMap();
        // The stub's Destroy acts at the end of a frame, so one frame must run before the Map is
        // gone.
        run(1);
        Assert.Empty(Object.FindObjectsOfType<Map>());
    }

    [Fact]
    public void ContainerSpawnsAndGivesItsReward() {
        start();
        // 31 frames give 3.1 s of game time before the map opens; Single fails unless exactly one
        // chest is there a frame later.
        run(31);
        Map map = showMap();
        run(1);
        Container chest = Object.FindObjectsOfType<Container>().Single();
        TileObject cell = chest.GetComponent<TileObject>();
        Assert.Equal(cell, map.objects.getObject(cell.i, cell.j));
        click(chest.transform.position);
        Assert.Equal(150, s.game.GetComponent<Money>().money);
        Assert.Equal(1, ItemsAttrs.get("Gem").count);
        Assert.Equal("You found a chest!", s.rewardTitle.text);
        Assert.Null(map.objects.getObject(cell.i, cell.j));
    }

    [Fact]
    public void NoContainerDuringTheTutorial() {
        // start(false) leaves the Tutorial pref unset; with the chest test's timing, no chest
        // appears.
        start(false);
        run(31);
        showMap();
        run(2);
        Assert.Empty(Object.FindObjectsOfType<Container>());
    }

    [Fact]
    public void MonstersOfTheSectionJumpUpAndGoAndAClickHuntsThem() {
        start();
        Map map = showMap();
        MonsterJump monster = null;
        for (int k = 0; k < 40 && monster == null; k++) {
            run(1);
            monster = Object.FindObjectsOfType<MonsterJump>().FirstOrDefault();
        }
        TileObject cell = monster.GetComponent<TileObject>();
        Assert.Equal(cell, map.objects.getObject(cell.i, cell.j));
        Assert.Equal(MonsterMap.getMonsters(cell.i, cell.j).Contains("Frog"), MonsterAttrs.get(monster.monsterName).aquatic);
        Assert.Equal("Frog", MonsterMap.selectMonster(6, 6));
        Assert.Equal("Slime", MonsterMap.selectMonster(0, 7));
        run(21);
        // The engine's == reads true for a destroyed object, so this checks the monster is gone
        // 2.1 s later.
        Assert.True(monster == null);
        for (int k = 0; k < 40 && Object.FindObjectsOfType<MonsterJump>().Length == 0; k++)
            run(1);
        monster = Object.FindObjectsOfType<MonsterJump>()[0];
        click(monster.transform.position);
        Assert.True(s.hunt.activeSelf);
        Assert.Equal(monster.monsterName, s.huntText.text);
    }

    [Fact]
    public void BaitBoostsItsRarityAndNoWeightSelectsNothing() {
        start();
        MonsterAttrs.get("Goat").section = MonsterSection.Forest;
        MonsterAttrs.get("Goat").rarity = 2;
        showMap();
        run(1);
        // The seed makes the 100 picks at (0,7) repeatable; with Goat in the Forest section at
        // rarity 2 it must win 10 to 50 of them, and 95 to 100 once bait of type 0 with boost 1000
        // is active.
        Random.InitState(1);
        Assert.InRange(Enumerable.Range(0, 100).Count(k => MonsterMap.selectMonster(0, 7) == "Goat"), 10, 50);
        s.bait.GetComponent<BaitManager>().type = 0;
        s.bait.GetComponent<BaitManager>().boost = 1000;
        s.bait.SetActive(true);
        Assert.InRange(Enumerable.Range(0, 100).Count(k => MonsterMap.selectMonster(0, 7) == "Goat"), 95, 100);
        // All six rarity weights are zero and the bait is off, so the pick comes back empty.
        MonsterAttrs.attrs.rarityProbs = new int[6];
        s.bait.SetActive(false);
        Assert.Equal("", MonsterMap.selectMonster(0, 7));
    }

    [Fact]
    public void BaitOfType3PlacesALegendaryAfterTenSeconds() {
        start();
        s.bait.SetActive(true);
        // With the Meadow prefab's generator prob set to 0 before the map is made, no Phoenix is
        // expected by 9.5 s and one by 10.2 s.
        Resources.Load<GameObject>("Objects/Maps/Meadow").GetComponent<LendaryMonsterGenerator>().prob = 0;
        showMap();
        run(95);
        Assert.DoesNotContain(Object.FindObjectsOfType<MonsterJump>(), m => m.monsterName == "Phoenix");
        run(7);
        Assert.Contains(Object.FindObjectsOfType<MonsterJump>(), m => m.monsterName == "Phoenix");
        // In a wide view a free cell often turns up only after the 25th try; it is still taken.
        MainCamera.setSize(12);
        Random.InitState(3);
        HashSet<MonsterJump> legends = new HashSet<MonsterJump>();
        // 1950 frames are 195 s of game time; the set gathers each distinct Phoenix seen in any
        // frame, and 20 are expected.
        for (int k = 0; k < 1950; k++) {
            run(1);
            legends.UnionWith(Object.FindObjectsOfType<MonsterJump>().Where(m => m.monsterName == "Phoenix"));
        }
        Assert.Equal(20, legends.Count);
    }

    [Fact]
    public void TrapFillsUnloadsAndKeepsItsTime() {
        start();
        Map map = showMap();
        run(2);
        HuntCabinObject trap = map.GetComponentInChildren<HuntCabinObject>();
        Assert.False(trap.complete());
        // A time one second past makes the trap complete; unloading gives 3 Slimes, and with
        // convertToMoney money reaches 160.
        trap.t = System.DateTime.Now.AddSeconds(-1);
        Assert.True(trap.complete());
        trap.unload();
        Assert.Equal(3, MonsterAttrs.get("Slime").count);
        Assert.False(trap.complete());
        trap.convertToMoney = true;
        trap.t = System.DateTime.Now.AddSeconds(-1);
        trap.unload();
        Assert.Equal(160, s.game.GetComponent<Money>().money);
        trap.t = System.DateTime.Now.AddSeconds(-1);
        System.DateTime saved = trap.t;
        Engine.Quit();
        start();
        map = showMap();
        run(2);
        trap = map.GetComponentInChildren<HuntCabinObject>();
        // DateTime equality compares ticks, so the time kept across the restart must come back
        // exactly.
        Assert.Equal(saved, trap.t);
        TileObject o = trap.GetComponent<TileObject>();
        // After the trap is taken off and placed at (4,3), one frame later it must not be
        // complete.
        map.objects.removeObject(o);
        map.objects.placeObject(o, 4, 3, 0);
        run(1);
        Assert.False(trap.complete());
    }

    [Fact]
    public void TrapWithNoMonstersOfItsRarityNeverFillsAndAFullStoreKeepsItFull() {
        start();
        Map map = showMap();
        run(2);
        HuntCabinObject trap = map.GetComponentInChildren<HuntCabinObject>();
        MonsterAttrs.get("Slime").count = 28;
        trap.t = System.DateTime.Now.AddSeconds(-1);
        // With 28 Slimes held, the unload leaves the count at 28 and the trap still complete.
        trap.unload();
        Assert.True(trap.complete());
        Assert.Equal(28, MonsterAttrs.get("Slime").count);
        trap.rarity = 3;
        MonsterAttrs.get("Slime").count = 0;
        trap.unload();
        trap.t = System.DateTime.Now.AddDays(-1);
        Assert.False(trap.hasMonsters());
        Assert.False(trap.complete());
    }

    [Fact]
    public void AreaShowsTheFootprintOfTheSelectedTrap() {
        start();
        Map map = showMap();
        run(5);
        SimpleMapLayer area = map.GetComponent<AreaMap>().areaMap;
        Assert.Empty(area.GetComponentsInChildren<TileObject>());
        click(map.GetComponentInChildren<HuntCabinObject>().transform.position);
        run(5);
        TileObject[] shown = area.GetComponentsInChildren<TileObject>();
        Assert.Equal(9, shown.Length);
        // The nine cells shown must be the 3 by 3 block with i from 3 to 5 and j from 0 to 2.
        Assert.All(shown, t => Assert.True(t.i >= 3 && t.i <= 5 && t.j >= 0 && t.j <= 2));
    }

    [Fact]
    public void CloudFadesInCrossesAndIsRemoved() {
        start();
        Map map = showMap();
        run(1);
        Cloud cloud = map.GetComponentInChildren<Cloud>();
        SpriteRenderer sprite = cloud.GetComponentInChildren<SpriteRenderer>();
        float x = cloud.transform.position.x;
        run(2);
        // Two frames (0.2 s) after x is read the alpha lies between 0.1 and 0.3; ten frames later
        // it is 1, and after 30 more the cloud is destroyed.
        Assert.InRange(sprite.color.a, 0.1f, 0.3f);
        Assert.True(cloud.transform.position.x > x);
        run(10);
        Assert.Equal(1, sprite.color.a);
        run(30);
        Assert.True(cloud == null);
    }
}
