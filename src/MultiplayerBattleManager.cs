/// <summary>
/// Whether a battle is on.
/// </summary>
public class MultiplayerBattleManager {
    public static MultiplayerBattleManager instance = new MultiplayerBattleManager();

    public bool active;
}
