using UnityEngine;

/// <summary>
/// A component that loads its state on Start and saves it on quit, through SecurePrefs.
/// </summary>
public abstract class SaveLoad : MonoBehaviour {
    public virtual void Start() {
        load();
    }

    public virtual void Update() {
    }

    public abstract void save();

    public abstract void load();

    void OnApplicationQuit() {
        save();
    }

    /// <summary>
    /// Makes save() write into data instead of the player's prefs.
    /// </summary>
    public void saveRaw(DataHash data) {
        SecurePrefs.instance.editAuxData(data);
        save();
    }
}
