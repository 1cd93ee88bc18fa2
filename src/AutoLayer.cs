/*
 * Walks the hierarchy depth-first and gives one sorting layer to sprites and map layers. Each
 * sprite gets the next sorting order, and each MapLayer gets a block of orders.
 */
using UnityEngine;

public class AutoLayer : MonoBehaviour
{

    public string layerID;

    void build(Transform t, ref int layer)
    {
        SpriteRenderer s = t.GetComponent<SpriteRenderer>();
        if (s != null)
        {
            s.sortingLayerName = layerID;
            s.sortingOrder = layer;
            layer++;
        }
        MapLayer m = t.GetComponent<MapLayer>();
        if (m != null) {
            m.spriteLayer = layerID;
            m.layerOffset = layer;
            // Reserves 999 orders for the map layer's own content. For example, a MapLayer reached
            // at order 3 starts at 3, and the next sprite gets 1002.
            layer += 999;
        }
        for (int i=0, count = t.childCount; i<count; i++) {
            Transform ti = t.GetChild(i);
            build(ti, ref layer);
        }
    }

    public void updateLayers()
    {
        int l = 0;
        build(transform, ref l);
    }
}
