/*
 * On its first Update it may place one container at a random valid cell of its objects layer, and
 * it never tries again. getSpawn is called before the multiplayer checks, so a due spawn is used
 * up even when those checks block placement.
 */
using UnityEngine;

public class Map : MonoBehaviour {
    public string name;
    public MapLayer objects;

    public int castleI, castleJ;
    public int castle2I, castle2J;

	public TileObject emptyTile;

    public TileObject container;

    private bool start = false;

    static int castleLines = 3, castleCols = 5;

	void Update () {
        if (!start)
        {
            bool spawn = ContainerManager.getSpawn();
            if (!MultiplayerBattleManager.instance.active && !MultiplayerSocial.instance.isView() 
                && spawn)
            {
                int l = Random.Range(0, objects.tileMap.lines);
                int c = Random.Range(0, objects.tileMap.cols);
                int i = 0;
                // Draws new random cells until one is valid or the counter runs out. The container
                // is placed only if i stayed below 99.
                while (!objects.validObject(ContainerManager.getContainerBase(),
                   l, c, 0) && i++ < 99)
                {
                    l = Random.Range(0, objects.tileMap.lines);
                    c = Random.Range(0, objects.tileMap.cols);
                }

                if (i < 99)
                {
                    // A container prefab set on this map takes priority over the shared base.
                    TileObject o = Object.Instantiate((container == null) ? ContainerManager.getContainerBase() : container).GetComponent<TileObject>();
                    objects.placeObject(o, l, c, 0);
                }
            }

            start = true;
        }
    }
}
