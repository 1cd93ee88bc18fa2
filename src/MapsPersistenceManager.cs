using System.IO;

/// <summary>
/// What the MapPersistence layers hold: the player's maps data in normal mode, another castle's in
/// auxiliary mode.
/// </summary>
public class MapsPersistenceManager {
    public static MapsPersistenceManager instance = new MapsPersistenceManager();

    private DataHash normal = new DataHash();
    private DataHash aux;

    public bool isNormalMode() {
        return aux == null;
    }

    public void editAuxData() {
        aux = new DataHash();
    }

    public void editNormalData() {
        aux = null;
    }

    public DataHash current() {
        return aux ?? normal;
    }

    public void saveMapsData(BinaryWriter f) {
        current().save(f);
    }

    public DataHash loadMapsData(BinaryReader f) {
        return DataHash.load(f);
    }

    public void fromBinary(DataHash data) {
        aux = data;
    }
}
