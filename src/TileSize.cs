using UnityEngine;

/// <summary>
/// The step of one column (width) and of one line (height) on every tile map.
/// </summary>
public class TileSize {
    public static Vector3 width = new Vector3(1, -0.5f, 0);
    public static Vector3 height = new Vector3(-1, -0.5f, 0);
}
