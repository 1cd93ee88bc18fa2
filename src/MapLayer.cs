using UnityEngine;

/// <summary>
/// A grid of the TileObjects that a layer of a TileMap holds.
/// </summary>
public class MapLayer : MonoBehaviour {
    public TileMap tileMap;
    public string spriteLayer;
    public int layerOffset;

    private TileObject[,] cells;

    /// <summary>
    /// Takes in the TileObjects that stand under the layer already, at their own i, j: that is how
    /// a map or castle prefab brings its tiles. It is done when the layer wakes, so that a floor
    /// hidden before its first frame still loads.
    /// </summary>
    void Awake() {
        take();
    }

    private void take() {
        if (cells != null)
            return;
        cells = new TileObject[tileMap.lines, tileMap.cols];
        for (int k = 0; k < transform.childCount; k++) {
            TileObject o = transform.GetChild(k).GetComponent<TileObject>();
            if (o != null)
                placeObject(o, o.i, o.j, 0);
        }
    }

    public bool loaded() {
        return cells != null;
    }

    private bool inside(int i, int j) {
        return i >= 0 && j >= 0 && i < tileMap.lines && j < tileMap.cols;
    }

    public TileObject getObject(int i, int j) {
        take();
        return inside(i, j) ? cells[i, j] : null;
    }

    /// <summary>
    /// The footprint lies inside the map and is empty.
    /// </summary>
    public bool validObject(TileObject o, int i, int j, int rot) {
        for (int a = i; a < i + o.lines; a++) {
            for (int b = j; b < j + o.cols; b++) {
                if (!inside(a, b) || getObject(a, b) != null)
                    return false;
            }
        }
        return true;
    }

    public void placeObject(TileObject o, int i, int j, int rot) {
        take();
        o.map = this;
        o.i = i;
        o.j = j;
        fill(o, o);
        o.transform.SetParent(transform);
        o.transform.position = tileMap.tileToPoint(i, j);
        // Every look is hidden first, so the one shown is enabled anew.
        if (o.rotations.Length > 0) {
            foreach (TileObject.Rotation r in o.rotations)
                r.o.SetActive(false);
            o.rotations[rot].o.SetActive(true);
        }
        // Cells further down the map draw in front, within the 999 orders the layer holds.
        foreach (SpriteRenderer s in o.GetComponentsInChildren<SpriteRenderer>(true)) {
            s.sortingLayerName = spriteLayer;
            s.sortingOrder = layerOffset + (int)Mathf.Min(i + j, 998);
        }
    }

    public void removeObject(TileObject o) {
        fill(o, null);
    }

    private void fill(TileObject o, TileObject value) {
        for (int a = o.i; a < o.i + o.lines; a++) {
            for (int b = o.j; b < o.j + o.cols; b++) {
                if (inside(a, b))
                    cells[a, b] = value;
            }
        }
    }
}
