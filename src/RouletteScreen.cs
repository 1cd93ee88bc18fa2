/*
 * The static show activates the last-awoken instance's object; calling it before any Awake throws.
 */
using UnityEngine;

public class RouletteScreen : MonoBehaviour {
    private static RouletteScreen s;

    void Awake() {
        s = this;
    }

    public static void show() {
        s.gameObject.SetActive(true);
    }
}
