/// <summary>
/// Whether the castle screen is in edit mode.
/// </summary>
public class CastleScreenManager {
    public static bool isEdit;
}
