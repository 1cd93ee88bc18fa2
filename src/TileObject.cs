using UnityEngine;

/// <summary>
/// An object on a MapLayer, covering lines×cols cells from its anchor i, j.
/// </summary>
public class TileObject : MonoBehaviour {
    public int i, j;
    public int lines = 1, cols = 1;

    [HideInInspector]
    public MapLayer map;

    public Vector3 originPos;

    /// <summary>
    /// The looks of the object, one for each rotation; the layer shows one alone.
    /// </summary>
    public Rotation[] rotations = { };

    [System.Serializable]
    public class Rotation {
        public GameObject o;
    }
}
