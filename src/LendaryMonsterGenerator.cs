/*
 * Every delay seconds it rolls chance p and, on success, places a random legendary at a random
 * valid cell in the visible area. The delay is normally 60 seconds at chance prob. A bait of type
 * 3 makes it 10 seconds with certain success. It uses a day or night pool, chosen by the time of
 * day.
 */
using UnityEngine;
using System.Collections.Generic;

public class LendaryMonsterGenerator : MonoBehaviour {
    public TileObject[] lendaries;
    public TileObject[] onlyDaylendaries;
    public TileObject[] onlyNightlendaries;

    public TileMapLayer objects;

    public float prob;

    private List<TileObject> dayLendaries;
    private List<TileObject> nightLendaries;

    private float time = 0;

    // Use this for initialization
    void Start () {
        // Each pool is the shared lendaries plus the day-only or night-only ones. Update needs
        // Start to have built them.
        dayLendaries = new List<TileObject>();
        dayLendaries.AddRange(lendaries);
        dayLendaries.AddRange(onlyDaylendaries);

        nightLendaries = new List<TileObject>();
        nightLendaries.AddRange(lendaries);
        nightLendaries.AddRange(onlyNightlendaries);
    }

	// Update is called once per frame
	void Update () {
        time += Time.deltaTime;
        float delay = 60.0f;
        float p = prob;
        if (BaitManager.inUse() != null && BaitManager.inUse().type == 3)
        {
            delay = 10.0f;
            p = 1.0f;
        }
        if (time > delay)
        {

            if(Random.value < p )
            {
                TileObject lendary = this.getRandomLendary();
                Bounds b = MainCamera.getVisibleArea();
                Vector2 pos = b.center;
                int i = 0;
                int l, c;
                do { 
                    // A uniformly random point inside the camera's visible bounds.
                    pos = (Vector2)b.min + b.size.x * Vector2.right * Random.value + b.size.y * Vector2.up * Random.value;
                    objects.tileMap.pointToTile(pos, out l, out c);
                    if(objects.validObject(lendary, l, c, 0))
                    {
                        break;
                    }
                } while (i++ < 100);

                // A monster is placed only if a valid cell turned up within the tries.
                if(i <= 100 && objects.validObject(lendary, l, c, 0))
                {
                    TileObject placed = Object.Instantiate(lendary).GetComponent<TileObject>();
                    objects.placeObject(placed, l, c, 0);
                }
            }
            // The timer restarts after every roll, whether or not a monster was placed.
            time = 0;
        }
	}

    private TileObject getRandomLendary()
    {
        // Night is checked at spawn time, so the pool follows the current time of day.
        if (TimeSystem.isNight())
        {
            return nightLendaries[Random.Range(0, nightLendaries.Count)];
        }
        return dayLendaries[Random.Range(0, dayLendaries.Count)];
    }
}
