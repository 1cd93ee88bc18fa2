/*
 * Holds a single shared timer that allows one container spawn after spawnDelay seconds.
 */
using UnityEngine;

public class ContainerManager : MonoBehaviour {
    public TileObject containerBase;

    public float spawnDelay;

    private static ContainerManager c;
    private int lastMap = 0;

    private bool canSpawn = false;

    private float t = 0;

	void Awake () {
	    c = this;
    }
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
        // Unscaled time keeps the countdown running even when Time.timeScale is zero.
        t += Time.unscaledDeltaTime;
        canSpawn = t > spawnDelay;
	}

    public static bool getSpawn()
    {
        // While the tutorial is unfinished, the permission stays set. The first call after the
        // tutorial ends then succeeds, consumes it and restarts the timer.
        if (c.canSpawn && TutorialManager.isFinish())
        {
            print("Generated Container!");
            c.canSpawn = false;
            c.t = 0;
            return true;
        }

        return false;
    }

    public static TileObject getContainerBase()
    {
        return c.containerBase;
    }
}
