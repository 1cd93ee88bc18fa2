using UnityEngine;

/// <summary>
/// The bait in use is the one active in the scene: bait of type n boosts the monsters of rarity
/// n+2 by boost.
/// </summary>
public class BaitManager : MonoBehaviour {
    public int type;
    public int boost;

    private static BaitManager b;

    void OnEnable() {
        b = this;
    }

    void OnDisable() {
        b = null;
    }

    public static BaitManager inUse() {
        return b;
    }
}
