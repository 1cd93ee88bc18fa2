using UnityEngine;

public class HideInEdit : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Hides itself every frame in edit mode, so objects enabled during editing do not stay
        // visible.
        if (CastleScreenManager.isEdit && gameObject.activeSelf)
            gameObject.SetActive(false);
	}

    void OnEnable() {
        Update();
    }
}
