using UnityEngine;

/// <summary>
/// Settings of the game, set in the scene, and the NPCs.
/// </summary>
public class Globals : MonoBehaviour {
    public bool tutorialOff;

    public static NPCs npcs = new NPCs();

    private static Globals g;

    void Awake() {
        g = this;
    }

    public static Globals get() {
        return g;
    }
}
