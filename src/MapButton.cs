using UnityEngine;

public class MapButton : MonoBehaviour {
    public UnityEngine.Events.UnityEvent onClick;
    
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    //Botões
    void OnClick () {
        // Passes the click on to the events set in the inspector.
        onClick.Invoke();
	}
}
