using UnityEngine;

/// <summary>
/// The game's saved values. In normal mode they are the player's PlayerPrefs; in auxiliary mode a
/// DataHash, such as another player's castle. Values are stored as they are, with no encryption.
/// </summary>
public class SecurePrefs {
    public static SecurePrefs instance = new SecurePrefs();

    private DataHash aux;
    private bool hold;

    public void set(string key, int value) {
        if (aux != null) {
            aux[key] = value;
            return;
        }
        PlayerPrefs.SetInt(key, value);
        upload();
    }

    public void set(string key, string value) {
        if (aux != null) {
            aux[key] = value;
            return;
        }
        PlayerPrefs.SetString(key, value);
        upload();
    }

    public int getInt(string key, int defaultValue) {
        if (aux != null)
            return aux.ContainsKey(key) ? (int)aux[key] : defaultValue;
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public string getString(string key, string defaultValue) {
        if (aux != null)
            return aux.ContainsKey(key) ? (string)aux[key] : defaultValue;
        return PlayerPrefs.GetString(key, defaultValue);
    }

    /// <summary>
    /// Between disableUpload and enableUpload the prefs are written to disk once, at the end.
    /// </summary>
    public void disableUpload() {
        hold = true;
    }

    public void enableUpload() {
        hold = false;
        PlayerPrefs.Save();
    }

    private void upload() {
        if (!hold)
            PlayerPrefs.Save();
    }

    public bool isNormalMode() {
        return aux == null;
    }

    /// <summary>
    /// Auxiliary mode on d, or on a new empty hash when d is null.
    /// </summary>
    public void editAuxData(DataHash d) {
        aux = d ?? new DataHash();
    }

    public void editNormalData() {
        aux = null;
    }

    public void concatAuxData(DataHash d) {
        foreach (var e in d)
            aux[e.Key] = e.Value;
    }
}
