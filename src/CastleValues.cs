using UnityEngine;

[System.Serializable]
public class CastleValues {
    public string name;
    public int id;
    public bool avalible;
    /// <summary>
    /// Where the castle's origin lies from the centre of its footprint on a map.
    /// </summary>
    public Vector3 originOffset;
}
