/*
 * Keeps enabled instances in a static list. back() deactivates the most recently enabled one, and
 * OnDisable then removes it from the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackHide : MonoBehaviour {
    private static List<BackHide> actives = new List<BackHide>();

    void Start() {
        
    }

    void OnEnable() {
        actives.Add(this);
    }

    void OnDisable() {
        actives.Remove(this);
    }

    public static bool isBack() {
        return actives.Count > 0;
    }

    public static void back() {
        // Only call this when isBack() is true; with an empty list the index is -1 and it throws.
        actives[actives.Count - 1].gameObject.SetActive(false);
    }

}
