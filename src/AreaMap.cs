/*
 * Shows the area a selected hunt cabin covers by switching cells of a highlight layer on and off.
 * Every fifth Update it hides every cell of areaMap. If the selected object has a HuntCabinObject,
 * it then shows the cells inside that cabin's rectangle.
 */
using UnityEngine;

public class AreaMap : MonoBehaviour {
	public SimpleMapLayer areaMap;
    public TileMapLayer objectsMap;
	private int delayIteration = 0; 
	void Start () {
	
	}
	
	void Update () {
		// Post-increment lets the first call through, then the calls at counts 5, 10, 15 and so
		// on.
		if (delayIteration++ % delay != 0) {
			return;
		}

		for (int i = 0; i < areaMap.tileMap.lines; i++) {
			for (int j = 0; j < areaMap.tileMap.cols; j++) {
				areaMap.getObject(i,j).gameObject.SetActive (false);
			}
		}

		TileObject selected = Manager.get ().getSelect ();
		if (selected != null) {
			HuntCabinObject cabin = selected.GetComponent<HuntCabinObject> ();
			if (cabin != null) {
				// The selected tile minus the cabin's offset (i, j) is the rectangle's top-left
				// corner: a tile at (10,4) with offset (1,2) and size 3×5 lights rows 9–11 and
				// columns 2–6.
				for (int i = selected.i - cabin.i; i < selected.i - cabin.i + cabin.lines; i++) {
					for (int j = selected.j - cabin.j; j < selected.j - cabin.j + cabin.cols; j++) {
						if (areaMap.getObject (i, j) != null) {
							areaMap.getObject (i, j).gameObject.SetActive (true);
						}
					}
				}
			}
		}
    }

	private static int delay = 5;
}
