/*
 * Manages a castle's floors, its optional dragonport and a pending bake request. bake() only
 * stores the data. Update passes it to BakeCastle once every floor's tile map and any present
 * dragon report loaded, then clears it so the bake runs once. toMainMenu and toEditMenu switch
 * which floors, base sprites and HideInEdit objects are shown. The main menu also fits the camera
 * to the castle's sprite bounds.
 */
using UnityEngine;

public class Castle : MonoBehaviour {

    public CastleFloor[] floors;

    public float cameraSize;

    public int[] floorsLayout;
    public int id;

    public Dragonport heliport;

    public bool hasUnderground;

    [HideInInspector]
    public BakeCastleData bakeData;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (bakeData != null && resLoaded()) {
            BakeCastle.bake(this, bakeData);
            bakeData = null;
        }
	}

    public bool resLoaded() {
        for (int i=0; i<floors.Length; i++) {
            if (!floors[i].loaded())
                return false;
        }
        // A dragonport with no dragon doesn't hold up loading.
        if (heliport != null && heliport.get() != null && !heliport.get().loaded())
            return false;
        return true;
    }

    public void setFloor(int f) {
        for (int i=0; i<floors.Length; i++) {
            floors[i].gameObject.SetActive(false);
        }
        // f must be a valid index; all other floors end up hidden.
        floors[f].gameObject.SetActive(true);
    }

    public void toMainMenu() {
        for (int i=0; i<floors.Length; i++) {
            // Underground floors stay hidden in the main menu view.
            floors[i].gameObject.SetActive(!floors[i].underground);
            floors[i].showAll();
        }
        // Passing true includes inactive children, so objects hidden in edit mode come back on.
        HideInEdit[] hide = GetComponentsInChildren<HideInEdit>(true);
        foreach (HideInEdit h in hide)
            h.gameObject.SetActive(true);
        MainCamera.setSize(cameraSize);
        MainCamera.teleport(getBounds().center);
    }

    public void bake (BakeCastleData bakeData) {
        this.bakeData = bakeData;
    }

    public void toEditMenu() {
        for (int i=0; i<floors.Length; i++) {
            floors[i].showInEdit();
        }
        HideInEdit[] hide = GetComponentsInChildren<HideInEdit>(true);
        foreach (HideInEdit h in hide)
            h.gameObject.SetActive(false);
    }

    public Dragon getDragon() {
        if (heliport != null) {
            return heliport.get();
        } else {
            return null;
        }
    }

    public bool hasDragonport() {
        return heliport != null;
    }

    public Bounds getBounds() {
        // A negative infinite size lets the first sprite's bounds define the box. Inactive sprites
        // are skipped because no true is passed.
        Bounds b = new Bounds(Vector3.zero, Vector3.one * float.NegativeInfinity);
        SpriteRenderer[] sr = GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer r in sr) {
            b.Encapsulate(r.bounds);
        }
        return b;
    }
}
