using UnityEngine;

/// <summary>
/// The monsters of the game and the spawn weight of each rarity, set in the scene.
/// </summary>
public class MonsterAttrs : MonoBehaviour {
    public static MonsterAttrs attrs;

    public MonsterValues[] monstersAttrs;
    /// <summary>
    /// The spawn weight of each rarity, by its number.
    /// </summary>
    public int[] rarityProbs;

    void Awake() {
        attrs = this;
    }

    public static MonsterValues get(string name) {
        foreach (MonsterValues m in attrs.monstersAttrs) {
            if (m.name == name)
                return m;
        }
        return null;
    }

    public static int getProb(string name) {
        return attrs.rarityProbs[get(name).rarity];
    }
}
