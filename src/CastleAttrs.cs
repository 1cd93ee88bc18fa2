using UnityEngine;

/// <summary>
/// The castles of the game, set in the scene; each one's id is its index.
/// </summary>
public class CastleAttrs : MonoBehaviour {
    public static CastleAttrs attrs;

    public CastleValues[] castlesAttrs;

    void Awake() {
        attrs = this;
        for (int i = 0; i < castlesAttrs.Length; i++)
            castlesAttrs[i].id = i;
    }

    public static CastleValues get(string name) {
        foreach (CastleValues c in attrs.castlesAttrs) {
            if (c.name == name)
                return c;
        }
        return null;
    }

    /// <summary>
    /// The first available castle, or null.
    /// </summary>
    public static CastleValues firstAvail() {
        foreach (CastleValues c in attrs.castlesAttrs) {
            if (c.avalible)
                return c;
        }
        return null;
    }
}
