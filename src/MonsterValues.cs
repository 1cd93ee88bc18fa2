using UnityEngine;

[System.Serializable]
public class MonsterValues {
    public string name;
    public MonsterSection section;
    public bool aquatic;
    public bool day, night;
    public int rarity;
    /// <summary>
    /// The monster's own jumping tile, or null for the generator's.
    /// </summary>
    public TileObject tile;
    public int value;
    public int startValue;
    public float huntSpeed;
    /// <summary>
    /// How many the player holds, and how many the player can hold.
    /// </summary>
    public int count, capacity;

    public float getHuntSpeed() {
        return huntSpeed;
    }

    /// <summary>
    /// Adds n unless that passes the capacity, and says whether it did.
    /// </summary>
    public bool add(int n) {
        if (count + n > capacity)
            return false;
        count += n;
        return true;
    }
}
