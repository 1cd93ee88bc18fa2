using UnityEngine;

/// <summary>
/// The scene's input: a click selects the TileObject under the mouse and sends it OnClick; the back
/// key hides the last BackHide, else presses the last BackButton.
/// </summary>
public class Manager : MonoBehaviour {
    private static Manager m;

    private TileObject select;

    void Awake() {
        m = this;
    }

    public static Manager get() {
        return m;
    }

    public TileObject getSelect() {
        return select;
    }

    void Update() {
        if (Input.GetMouseButtonUp(0)) {
            Collider2D c = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            select = (c == null) ? null : c.GetComponentInParent<TileObject>();
            if (c != null)
                ((select == null) ? c.gameObject : select.gameObject).SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        if (Input.GetKeyDown(KeyCode.Escape)) {
            if (BackHide.isBack())
                BackHide.back();
            else if (BackButton.isBack())
                BackButton.back();
        }
    }
}
