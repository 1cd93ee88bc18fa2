/// <summary>
/// The mission each NPC has open, by its index; empty where it has none.
/// </summary>
public class NPCs {
    public int actualNPC;
    public string[] missions = { };

    public bool anyMission(int i) {
        return !string.IsNullOrEmpty(missions[i]);
    }
}
