using UnityEngine;

/// <summary>
/// The player's items, set in the scene.
/// </summary>
public class ItemsAttrs : MonoBehaviour {
    private static ItemsAttrs attrs;

    public ItemValues[] items;

    void Awake() {
        attrs = this;
    }

    public static ItemValues get(string name) {
        foreach (ItemValues i in attrs.items) {
            if (i.name == name)
                return i;
        }
        return null;
    }
}
