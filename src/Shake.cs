using UnityEngine;

/// <summary>
/// Shakes the object from side to side, count times in time seconds, then puts it back.
/// </summary>
public class Shake : MonoBehaviour {
    private Vector3 origin;
    private float time, t;
    private int count;
    private float strength;

    public void shake(float time, int count, float strength) {
        if (t >= this.time)
            origin = transform.localPosition;
        this.time = time;
        this.count = count;
        this.strength = strength;
        t = 0;
    }

    void Update() {
        if (t >= time)
            return;
        t += Time.deltaTime;
        if (t >= time)
            transform.localPosition = origin;
        else
            transform.localPosition = origin + Vector3.right * strength * (Mathf.FloorToInt(t / time * count) % 2 == 0 ? 1 : -1);
    }
}
