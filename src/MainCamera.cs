using UnityEngine;

/// <summary>
/// Sits on the main camera and moves it.
/// </summary>
public class MainCamera : MonoBehaviour {
    private static float startSize;

    void Awake() {
        startSize = GetComponent<Camera>().orthographicSize;
    }

    public static void setSize(float size) {
        Camera.main.orthographicSize = size;
    }

    public static void resetSize() {
        setSize(startSize);
    }

    /// <summary>
    /// Moves the camera over point, keeping its depth.
    /// </summary>
    public static void teleport(Vector3 point) {
        Transform t = Camera.main.transform;
        t.position = new Vector3(point.x, point.y, t.position.z);
    }

    /// <summary>
    /// The world box that the orthographic camera shows.
    /// </summary>
    public static Bounds getVisibleArea() {
        Camera c = Camera.main;
        return new Bounds(c.transform.position, new Vector3(2 * c.orthographicSize * c.aspect, 2 * c.orthographicSize, 0));
    }
}
