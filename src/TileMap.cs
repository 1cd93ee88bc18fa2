using UnityEngine;

public class TileMap : MonoBehaviour {
    public int lines, cols;

    public Vector3 tileToPoint(int i, int j) {
        return transform.position + tileToOffset(i, j);
    }

    public Vector3 tileToOffset(int i, int j) {
        return TileSize.width * j + TileSize.height * i;
    }

    /// <summary>
    /// The inverse of tileToPoint, rounded to the nearest cell; the cell may lie outside the map.
    /// </summary>
    public void pointToTile(Vector2 point, out int i, out int j) {
        Vector2 d = point - (Vector2)transform.position;
        Vector3 w = TileSize.width, h = TileSize.height;
        float det = w.x * h.y - h.x * w.y;
        j = Mathf.FloorToInt((d.x * h.y - h.x * d.y) / det + 0.5f);
        i = Mathf.FloorToInt((w.x * d.y - w.y * d.x) / det + 0.5f);
    }

    /// <summary>
    /// True once every layer of the map has taken in (and restored) what it holds.
    /// </summary>
    public bool loaded() {
        foreach (MapLayer l in GetComponentsInChildren<MapLayer>(true)) {
            if (!l.loaded())
                return false;
        }
        return true;
    }
}
