using UnityEngine;

public class ClickTile : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Shakes this object when clicked; a Shake component is required on the same GameObject.
	/// </summary>
	public void OnClick () {
        GetComponent<Shake>().shake(0.5f, 10, 1.0f);
	}
}
