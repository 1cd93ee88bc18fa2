/*
 * Keeps every enabled back button in a static list. back() clicks the button enabled most
 * recently.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BackButton : MonoBehaviour {
    private static List<BackButton> actives = new List<BackButton>();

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
        // Throws when no button is enabled, so check isBack() first.
        actives[actives.Count - 1].GetComponent<Button>().onClick.Invoke();
    }

}
