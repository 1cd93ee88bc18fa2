using UnityEngine;

/// <summary>
/// A layer that marks cells, such as the water of a map.
/// </summary>
public class SimpleMapLayer : MapLayer {
    public bool canPlace(int i, int j) {
        return getObject(i, j) != null;
    }
}
