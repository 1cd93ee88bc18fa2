using System.IO;
using UnityEngine;

// The engine stand-in keeps one scene in static state.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scene, as the program starts it, on prefs of the tests' own.</summary>
public class Play {
    protected Scene s;

    protected Play() {
        PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
        File.Delete(PlayerPrefs.file);
        Engine.Reset();
        System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.InvariantCulture;
    }

    /// <summary>A new start of the program on the prefs saved, with the tutorial done unless told.</summary>
    protected void start(bool tutorialDone = true) {
        Engine.Reset();
        CastleScreenManager.isEdit = false;
        SecurePrefs.instance.editNormalData();
        MapsPersistenceManager.instance.editNormalData();
        if (tutorialDone)
            PlayerPrefs.SetInt("Tutorial", 1);
        s = Scene.build();
        run(1);
    }

    protected static void run(int frames) {
        for (int k = 0; k < frames; k++)
            Engine.Frame(0.1f);
    }

    protected static void click(Vector3 world) {
        Engine.Click(Camera.main.WorldToScreenPoint(world));
        run(1);
    }

    protected Map showMap() {
        s.maps.showMap("Meadow");
        s.maps.showMap();
        Map map = Object.FindObjectsOfType<Map>()[0];
        MainCamera.setSize(2);
        MainCamera.teleport(map.objects.tileMap.tileToPoint(3, 3));
        return map;
    }
}
