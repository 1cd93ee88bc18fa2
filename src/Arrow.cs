/*
 * Moves this object every frame to a point on the world-space rectangle of a target RectTransform,
 * or of one of its children. Each offset is scaled by that rectangle's half-size.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

    public GameObject target;
    public float xOffset;
    public float yOffset;

    /// <summary>
    /// -1 uses the target itself; any other value is the index of the target's child to follow.
    /// </summary>
    public int child = -1;

    void OnEnable() {
        // Positions the object right away, so it doesn't sit at a stale spot until the first
        // frame.
        Update();
    }

    Vector3[] corners = new Vector3[4];

	// Update is called once per frame
	void Update () {
        if (target != null) {
            if (child == -1)
                target.GetComponent<RectTransform>().GetWorldCorners(corners);
            else
                target.transform.GetChild(child).GetComponent<RectTransform>().GetWorldCorners(corners);
        }
        // A negative infinite size inverts min and max, so the first corner sets the box instead
        // of the origin.
        Bounds b = new Bounds(Vector3.zero, Vector3.one * float.NegativeInfinity);
        foreach (Vector3 i in corners)
            b.Encapsulate(i);
        // Offsets are measured in half-sizes: xOffset 1 with yOffset 0 puts the object at the
        // middle of the right edge.
        transform.position = b.center + Vector3.right * b.extents.x * xOffset + Vector3.down * b.extents.y * yOffset;
	}
}
