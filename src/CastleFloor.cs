/*
 * A single castle floor whose base sprite follows showBase in the main menu and is always shown in
 * edit mode. loaded() reports the state of its TileMap.
 */
using UnityEngine;

public class CastleFloor : MonoBehaviour {

    public GameObject baseSprite;
    public bool underground;

    public bool showBase = true;

	// Use this for initialization
	void Start () {
	}

    public void showAll() {
        if (baseSprite != null)
            baseSprite.SetActive(showBase);
    }

    public void showInEdit() {
        if (baseSprite != null)
            baseSprite.SetActive(true);
    }

	// Update is called once per frame
	void Update () {
	
	}

    public bool loaded() {
        // Needs a TileMap component on the same object.
        return GetComponent<TileMap>().loaded();
    }
}
