/*
 * Checks the castle side of the game on Play's scene: which castle is chosen and kept in prefs,
 * what the main and edit menus show, when the bake counts as finished, how a second castle's
 * layout is shown from a binary copy and given back, and how a castle stands on the map. Tests
 * call start, which runs one frame, or Engine.Reset and Scene.build so that prefabs or attributes
 * change before any frame; Engine.Quit then start stands for a second run of the program.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class CastleTests : Play {
    [Fact]
    public void CastleChoiceIsTheFirstAvailableThenTheStoredOne() {
        start();
        Assert.Equal("Keep", s.castles.get().name);
        // The choice of castle 1 must outlive the Quit and fresh start below, where Tower comes
        // back and actualCastle[0] holds 1.
        s.castles.set(1);
        Engine.Quit();
        start();
        Assert.Equal("Tower", s.castles.get().name);
        Assert.Equal(1, s.castles.actualCastle[0]);
    }

    [Fact]
    public void NoCastleAvailableLeavesNone() {
        Engine.Reset();
        // Without start no frame has run yet, so castle 0 is marked unavailable before any choice
        // is made.
        s = Scene.build();
        CastleAttrs.attrs.castlesAttrs[0].avalible = false;
        run(1);
        Assert.Null(s.castles.get());
    }

    [Fact]
    public void NothingIsSavedBeforeLoad() {
        PlayerPrefs.SetInt("ActualCastle", 1);
        PlayerPrefs.SetInt("maplocked1", 0);
        PlayerPrefs.SetInt("Tutorial", 1);
        PlayerPrefs.Save();
        Engine.Reset();
        s = Scene.build();
        // No frame runs between build and Quit; the saved values must come back unchanged, and
        // maplocked1 is read with a default of 1 so that a lost key fails the check.
        Engine.Quit();
        Engine.Reset();
        Assert.Equal(1, PlayerPrefs.GetInt("ActualCastle"));
        Assert.Equal(0, PlayerPrefs.GetInt("maplocked1", 1));
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
    }

    [Fact]
    public void MainMenuAndEditMenuShowTheirParts() {
        start();
        Castle castle = s.castles.get();
        Assert.False(castle.floors[1].gameObject.activeSelf);
        Assert.True(castle.floors[0].baseSprite.activeSelf);
        Assert.NotNull(castle.GetComponentInChildren<HideInEdit>());
        Assert.Equal(3, Camera.main.orthographicSize);
        Assert.Equal(castle.getBounds().center.x, Camera.main.transform.position.x);
        CastleScreenManager.isEdit = true;
        s.castles.toEditMenu();
        Assert.True(castle.floors[1].baseSprite.activeSelf);
        // In edit mode the HideInEdit object is inactive, so only includeInactive finds it, and
        // activeSelf still reads false right after SetActive(true).
        HideInEdit flag = castle.GetComponentInChildren<HideInEdit>(true);
        Assert.False(flag.gameObject.activeSelf);
        flag.gameObject.SetActive(true);
        Assert.False(flag.gameObject.activeSelf);
        castle.setFloor(1);
        Assert.False(castle.floors[0].gameObject.activeSelf);
        Assert.True(castle.floors[1].gameObject.activeSelf);
    }

    [Fact]
    public void BakeWaitsForEveryFloorAndTheDragon() {
        Engine.Reset();
        s = Scene.build();
        // The edits go to the registered prefabs before any frame, so Keep's floor 0 has an
        // inactive child and Tower's Dragon is disabled; the bake stays unfinished until each is
        // restored on the castle in the scene.
        Resources.Load<GameObject>("Objects/Castles/Keep").GetComponent<Castle>().floors[0].transform.GetChild(1).gameObject.SetActive(false);
        Resources.Load<GameObject>("Objects/Castles/Tower").GetComponentInChildren<Dragon>().enabled = false;
        run(5);
        Assert.False(s.castles.bakeFinished());
        s.castles.get().floors[0].transform.GetChild(1).gameObject.SetActive(true);
        run(3);
        Assert.True(s.castles.bakeFinished());
        s.castles.set(1);
        run(5);
        Assert.False(s.castles.bakeFinished());
        s.castles.get().GetComponentInChildren<Dragon>().enabled = true;
        run(3);
        Assert.True(s.castles.bakeFinished());
    }

    [Fact]
    public void DragonportWithNoDragonDoesNotHoldTheBake() {
        Engine.Reset();
        s = Scene.build();
        Object.DestroyImmediate(Resources.Load<GameObject>("Objects/Castles/Keep").GetComponentInChildren<Dragon>().gameObject);
        run(3);
        Assert.True(s.castles.bakeFinished());
    }

    [Fact]
    public void CastleExchangeShowsTheOtherLayoutThenGivesBackThePlayers() {
        start();
        MapLayer floor = s.castles.get().floors[0].GetComponentInChildren<MapLayer>();
        floor.placeObject(Object.Instantiate(Resources.Load<GameObject>("Objects/Tiles/Bed")).GetComponent<TileObject>(), 2, 2, 0);
        MemoryStream binary = new MemoryStream();
        s.castles.toBinary(new BinaryWriter(binary));
        s.castles.set(1);
        run(3);
        // Rewound, the stream gives setSecCastle the Keep layout saved above, Bed at (2,2)
        // included; actualCastle[1] then holds 0, Keep's index.
        binary.Position = 0;
        s.castles.setSecCastle(1, new BinaryReader(binary));
        Assert.Equal(0, s.castles.actualCastle[1]);
        floor = s.castles.get().floors[0].GetComponentInChildren<MapLayer>();
        Assert.Equal("Keep", s.castles.get().name);
        Assert.Equal("Bed", floor.getObject(2, 2).name);
        Assert.Equal("Throne", floor.getObject(1, 1).name);
        // Six frames later Tower shows again, SecurePrefs is in normal mode and Tower's floor has
        // no Bed at (2,2).
        run(6);
        Assert.True(s.castles.bakeFinished());
        Assert.Equal("Tower", s.castles.get().name);
        Assert.Equal(1, s.castles.actualCastle[0]);
        Assert.True(SecurePrefs.instance.isNormalMode());
        Assert.Null(s.castles.get().floors[0].GetComponentInChildren<MapLayer>().getObject(2, 2));
    }

    [Fact]
    public void AuxiliaryValuesDoNotReachPlayerPrefs() {
        SecurePrefs.instance.editAuxData(null);
        SecurePrefs.instance.set("gold", 5);
        Assert.Equal(5, SecurePrefs.instance.getInt("gold", 0));
        SecurePrefs.instance.editNormalData();
        Assert.Equal(0, SecurePrefs.instance.getInt("gold", 0));
        // Play's constructor deleted the prefs file, so its absence shows the auxiliary value was
        // never saved.
        Assert.False(File.Exists(PlayerPrefs.file));
    }

    [Fact]
    public void CastleStandsOnItsFootprintWithTheBake() {
        start();
        run(2);
        Map map = showMap();
        s.castles.placeOnMap(map.objects, 0, 0, 0);
        TileObject onMap = map.objects.getObject(2, 4);
        Assert.Equal(onMap, map.objects.getObject(0, 0));
        Assert.Null(map.objects.getObject(3, 0));
        // Subtracting (0, -1, 0) raises the expected point by one unit in y.
        Vector3 expected = map.objects.tileMap.tileToPoint(0, 0) + TileSize.width * 2.5f + TileSize.height * 1.5f - new Vector3(0, -1, 0);
        Assert.Equal(expected, onMap.transform.position);
        CastleRender render = onMap.GetComponentInChildren<CastleRender>();
        Assert.True(render.bakeData.finished);
        Assert.Equal(new Vector3(0, 0, 1), render.transform.localScale);
    }
}
