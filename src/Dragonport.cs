using UnityEngine;

public class Dragonport : MonoBehaviour {
    /// <summary>
    /// The Dragon on the port, or null.
    /// </summary>
    public Dragon get() {
        return GetComponentInChildren<Dragon>();
    }
}
