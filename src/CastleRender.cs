/*
 * When enabled, puts the baked day and night textures on the renderer's material and scales the
 * object to the size of the baked bounds.
 */
using UnityEngine;


public class CastleRender : MonoBehaviour
{

    [HideInInspector]
    public BakeCastleData bakeData;

    void OnEnable ()
    {
        // bakeData must be assigned before the object is enabled, or nothing is applied.
        if (bakeData == null)
            return;
        Renderer r = GetComponent<Renderer>();
        r.material.SetTexture("_Tex", bakeData.dayTex);
        r.material.SetTexture("_LightTex", bakeData.nightTex);
        Bounds b = bakeData.bounds;
        transform.localScale = new Vector3(b.size.x, b.size.y, 1);
    }
}
