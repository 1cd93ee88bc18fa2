/// <summary>
/// Whether the player is viewing another player's castle.
/// </summary>
public class MultiplayerSocial {
    public static MultiplayerSocial instance = new MultiplayerSocial();

    public bool view;

    public bool isView() {
        return view;
    }
}
