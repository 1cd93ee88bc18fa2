/// <summary>
/// Night runs from 18:00 to 6:00 on the player's clock.
/// </summary>
public class TimeSystem {
    public static bool isNight() {
        int hour = System.DateTime.Now.Hour;
        return hour < 6 || hour >= 18;
    }
}
