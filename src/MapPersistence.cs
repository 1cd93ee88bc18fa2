using UnityEngine;

/// <summary>
/// Writes what its layer holds into the current maps data, under preName: each object's prefab
/// name (Resources "Objects/Tiles/name") and cell.
/// </summary>
public class MapPersistence : MonoBehaviour {
    public string preName;

    /// <summary>
    /// Where the current data holds the layer, the layer is rebuilt from it, as a castle read by
    /// Castles.fromBinary shows the other player's layout. Done when it wakes, with the layer's own
    /// take-in, so that the map is loaded only with these objects in place.
    /// </summary>
    void Awake() {
        DataHash d = MapsPersistenceManager.instance.current();
        if (!d.ContainsKey(preName + "count"))
            return;
        MapLayer layer = GetComponent<MapLayer>();
        for (int i = 0; i < layer.tileMap.lines; i++) {
            for (int j = 0; j < layer.tileMap.cols; j++) {
                TileObject o = layer.getObject(i, j);
                if (o != null) {
                    layer.removeObject(o);
                    DestroyImmediate(o.gameObject);
                }
            }
        }
        for (int k = 0; k < (int)d[preName + "count"]; k++) {
            TileObject o = Instantiate(Resources.Load<GameObject>("Objects/Tiles/" + d[preName + k])).GetComponent<TileObject>();
            layer.placeObject(o, (int)d[preName + k + "i"], (int)d[preName + k + "j"], 0);
        }
    }

    public void save() {
        MapLayer layer = GetComponent<MapLayer>();
        DataHash d = MapsPersistenceManager.instance.current();
        int n = 0;
        for (int i = 0; i < layer.tileMap.lines; i++) {
            for (int j = 0; j < layer.tileMap.cols; j++) {
                TileObject o = layer.getObject(i, j);
                if (o != null && o.i == i && o.j == j) {
                    d[preName + n] = o.name;
                    d[preName + n + "i"] = i;
                    d[preName + n + "j"] = j;
                    n++;
                }
            }
        }
        d[preName + "count"] = n;
    }
}
