using UnityEngine;

public class RouletteButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Opens the roulette screen on click; this button keeps no state.
    /// </summary>
    void OnClick()
    {
        RouletteScreen.show();
    }
}
