/*
 * Drives whole game scenes through the Play base class. Each test calls start, which leaves the
 * built scene in s, then advances frames with run, sends simulated clicks or invokes button
 * onClick handlers, and checks the results. Those results are read through TutorialManager, scene
 * objects, attribute tables and PlayerPrefs. The cases cover the tutorial's step order and how it
 * ends, click routing and Back, dialog mission buttons, sorting layer offsets, panel hiding, and
 * tile conversion and placement.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenTests : Play {
    /// <summary>
    /// Runs eight frames, then checks that the current step is no longer this exact instance; it
    /// does not check which step follows.
    /// </summary>
    void passes(Step step) {
        run(8);
        Assert.NotSame(step, TutorialManager.getStep());
    }

    [Fact]
    public void TutorialShowsItsStepsOneAtATimeAndSavesTheEnd() {
        start(false);
        Step[] steps = s.tutorial.steps;
        Assert.Equal(TextLang.get("tutorialHello"), s.tutorialText.text);
        Assert.Equal(new Vector2(4, 4), s.tutorial.screen.GetComponent<RectTransform>().sizeDelta);
        Assert.False(s.shopButton.GetComponent<Button>().interactable);
        Assert.True(s.next.interactable);
        // The checks above describe the opening hello screen before any step is current; twenty
        // frames later the first step is current.
        run(20);
        Assert.Same(steps[0], TutorialManager.getStep());
        Assert.True(s.next.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, -0.5f, 0), steps[0].arrow.transform.position);
        s.next.onClick.Invoke();
        run(8);
        Assert.Equal(TextLang.get("tutorialRoulette"), s.tutorialText.text);
        Assert.False(s.shopButton.GetComponent<Button>().interactable);
        Assert.True(s.shopButton.transform.parent.GetChild(1).GetComponent<Button>().interactable);
        s.roulette.SetActive(true);
        // Each later step gives way once its condition holds: the roulette is open, then Tower
        // becomes available, then one Gem is owned.
        passes(steps[1]);
        CastleAttrs.get("Tower").avalible = true;
        passes(steps[2]);
        ItemsAttrs.get("Gem").count = 1;
        passes(steps[3]);
        click(s.castles.get().GetComponentInChildren<TileObject>().transform.position);
        // Clicking the castle leaves no current step, yet the last step still has to pass before
        // isFinish reports true.
        Assert.Null(TutorialManager.getStep());
        passes(steps[4]);
        Assert.True(TutorialManager.isFinish());
        Assert.True(s.shopButton.GetComponent<Button>().interactable);
        // The saved flag is read only after Quit and Reset, so the value 1 has outlived the scene.
        Engine.Quit();
        Engine.Reset();
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
    }

    [Fact]
    public void YesOrTutorialOffEndsTheTutorial() {
        start(false);
        s.yes.onClick.Invoke();
        run(1);
        Assert.True(TutorialManager.isFinish());
        Assert.False(s.tutorial.screen.activeSelf);
        // A second scenario: tutorialOff is set before the tutorial object is instantiated, and
        // one frame then finishes the tutorial with no input.
        Engine.Reset();
        s = Scene.build();
        Globals.get().tutorialOff = true;
        Object.Instantiate(s.tutorial.gameObject);
        run(1);
        Assert.True(TutorialManager.isFinish());
    }

    [Fact]
    public void ClicksReachWhatTheyHitAndBackHidesBeforeItPresses() {
        start(false);
        click(s.castles.get().GetComponentInChildren<TileObject>().transform.position);
        Assert.NotNull(s.manager.getSelect());
        // A click at this point clears the selection made by the castle click above.
        click(new Vector3(-6, -3, 0));
        Assert.Null(s.manager.getSelect());
        click(s.mapSign.transform.position);
        Assert.Single(Object.FindObjectsOfType<Map>());
        click(s.statue.transform.position);
        Assert.NotEqual(6, s.statue.transform.position.x);
        // The statue reaches x = 6 only after six frames, not at the moment of the click.
        run(6);
        Assert.Equal(6, s.statue.transform.position.x);
        click(s.rouletteButton.transform.position);
        Assert.True(s.roulette.activeSelf);
        // The first Back only closes the roulette and leaves step 0 current; the second Back moves
        // the tutorial on to step 1.
        Engine.Back();
        run(1);
        Assert.False(s.roulette.activeSelf);
        Assert.Same(s.tutorial.steps[0], TutorialManager.getStep());
        Engine.Back();
        run(1);
        Assert.Same(s.tutorial.steps[1], TutorialManager.getStep());
    }

    [Fact]
    public void DialogButtonsFollowTheirMissionsAfterTheTutorial() {
        start(false);
        Assert.False(s.anna.transform.GetChild(0).gameObject.activeSelf);
        click(s.anna.transform.position);
        // Until yes ends the tutorial, Anna's click opens no missions and her child marker stays
        // off.
        Assert.False(s.missions.activeSelf);
        s.yes.onClick.Invoke();
        run(2);
        Assert.True(s.anna.transform.GetChild(0).gameObject.activeSelf);
        Assert.False(s.bob.transform.GetChild(0).gameObject.activeSelf);
        click(s.bob.transform.position);
        Assert.False(s.missions.activeSelf);
        click(s.anna.transform.position);
        Assert.True(s.missions.activeSelf);
        Assert.Equal("Bring 3 slimes", s.missionText.text);
    }

    [Fact]
    public void LayersAreNumberedDownTheHierarchyAndPanelsHideTheirChildren() {
        start();
        Map map = showMap();
        Assert.Equal(0, map.GetComponent<MonsterMap>().waterMap.layerOffset);
        // Offsets grow down the hierarchy: water 0, area 1003, objects 2066; the trap then sorts
        // at 2066 + 5.
        Assert.Equal(1003, map.GetComponent<AreaMap>().areaMap.layerOffset);
        Assert.Equal(2066, map.objects.layerOffset);
        SpriteRenderer trap = map.GetComponentInChildren<HuntCabinObject>().GetComponent<SpriteRenderer>();
        Assert.Equal("Map", trap.sortingLayerName);
        Assert.Equal(2066 + 5, trap.sortingOrder);
        // At width 100 the panel hides child 0; at width 300 child 1 is shown.
        s.panel.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 40);
        run(1);
        Assert.False(s.panel.transform.GetChild(0).gameObject.activeSelf);
        s.panel.GetComponent<RectTransform>().sizeDelta = new Vector2(300, 40);
        run(1);
        Assert.True(s.panel.transform.GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void CellsAndFootprints() {
        start();
        Map map = showMap();
        TileMap tiles = map.objects.tileMap;
        int i, j;
        // A point shifted by (0.3, 0.1) inside cell (5, 2) still maps back to that cell, and
        // negative indices such as -1 round-trip too.
        tiles.pointToTile(tiles.tileToPoint(5, 2) + new Vector3(0.3f, 0.1f, 0), out i, out j);
        Assert.Equal((5, 2), (i, j));
        tiles.pointToTile(tiles.tileToPoint(-1, 9), out i, out j);
        Assert.Equal((-1, 9), (i, j));
        TileObject castle = Resources.Load<GameObject>("Objects/Tiles/Castle").GetComponent<TileObject>();
        // The castle fits at column 0 but not at column 6 or column 3, with the other two
        // arguments at 0 in all three calls.
        Assert.True(map.objects.validObject(castle, 0, 0, 0));
        Assert.False(map.objects.validObject(castle, 6, 0, 0));
        Assert.False(map.objects.validObject(castle, 3, 0, 0));
    }
}
