using UnityEngine;

public class Dragon : MonoBehaviour {
    private bool started = false;

    void Start() {
        started = true;
    }

    /// <summary>
    /// True once it has started.
    /// </summary>
    public bool loaded() {
        return started;
    }
}
