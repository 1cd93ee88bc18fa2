using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the mission of an NPC.
/// </summary>
public class MissionScreen : MonoBehaviour {
    public Text mission;

    private static MissionScreen s;

    void Awake() {
        s = this;
    }

    public static void show(DialogButton npc) {
        s.gameObject.SetActive(true);
        s.mission.text = Globals.npcs.missions[npc.i];
    }
}
