using UnityEngine;

/// <summary>
/// The player's money, up to max.
/// </summary>
public class Money : MonoBehaviour {
    public int money;
    public int max;

    private static Money m;

    void Awake() {
        m = this;
    }

    public static bool canAdd(int v) {
        return m.money + v <= m.max;
    }

    /// <summary>
    /// where is the object the money comes from, or null.
    /// </summary>
    public static void add(int v, Transform where) {
        m.money += v;
    }

    public static bool canRemove(int v) {
        return m.money >= v;
    }

    public static void remove(int v, Transform where, string what) {
        m.money -= v;
        Analytics.LogEvent("Spend", what, v);
    }
}
