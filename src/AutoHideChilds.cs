/*
 * Turns every direct child on or off when the RectTransform's width crosses minWidth. It touches
 * the children only when that hidden state changes.
 */
using UnityEngine;

public class AutoHideChilds : MonoBehaviour {

    public float minWidth;

    /// <summary>
    /// Starts false, so the children are assumed visible until the width first drops below
    /// minWidth.
    /// </summary>
    private bool lastHide;

    void Start() {
        
    }

    void Update() {
        RectTransform rt = GetComponent<RectTransform>();
        bool hide = rt.sizeDelta.x < minWidth;
        if (lastHide != hide) {
            for (int i=0; i<rt.childCount; i++) {
                rt.GetChild(i).gameObject.SetActive(!hide);
            }
            lastHide = hide;
        }
    }

}
