/*
 * Spawns a random copy from baseCloud at random intervals on a random map line. The cloud starts
 * at column 0 and fades at column cols, or runs the other way when invert is set.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour {
    public Cloud[] baseCloud;
    public TileMap map;
    public float minSpeed, maxSpeed;
    public float minInterval, maxInterval;
    public bool invert;

    private float t;
    private float delay;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        // delay starts at 0, so the first cloud appears on the first frame with positive delta
        // time.
        t += Time.deltaTime;
        if (t > delay)
        {
            this.generate();
        }
	}

    void generate()
    {
        Cloud c = Object.Instantiate(baseCloud[Random.Range(0, baseCloud.Length)]).GetComponent<Cloud>();
        c.gameObject.SetActive(true);
        c.transform.SetParent(transform);

        int line = Random.Range(0, map.lines);

        if (!invert)
        {
            // The direction is one column's offset, which Cloud.set normalizes. Speed is drawn
            // from [minSpeed, maxSpeed].
            c.set(map.tileToPoint(line, 0), map.tileToPoint(line, map.cols),
                map.tileToOffset(0, 1), Random.Range(minSpeed, maxSpeed));
        }
        else
        {
            c.set(map.tileToPoint(line, map.cols), map.tileToPoint(line, 0),
                map.tileToOffset(0, -1), Random.Range(minSpeed, maxSpeed));
        }
        // After each spawn the next interval is drawn and the timer restarts.
        delay = Random.Range(minInterval, maxInterval);
        t = 0;
    }
}
