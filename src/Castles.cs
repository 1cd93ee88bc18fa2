/*
 * Owns the castle on show: it loads the saved castle id, instantiates that prefab under this
 * object and runs bakes through a two-slot bakeData array. Slot 0 is the player's own castle.
 * setSecCastle reads another castle from a binary stream into slot 1 while SecurePrefs and
 * MapsPersistenceManager work on auxiliary data. When a slot 1 bake finishes, Update switches back
 * to slot 0 and restores the own castle. A finished slot 0 bake sets the flag returned by
 * bakeFinished.
 */
using System.IO;
using UnityEngine;

public class Castles : SaveLoad
{
    [System.NonSerialized]
    public int[] actualCastle = { -1, -1 };
    private Castle castle;

    public TileObject emptyTile;
    public TileObject castleObject;

    /// <summary>
    /// actualBake picks which slot the next bake fills and which one Update watches.
    /// </summary>
    private BakeCastleData[] bakeData = new BakeCastleData[2];
    private int actualBake;
    private bool loaded;
    private bool bake;

    public override void save()
    {
        // Skips saving until load() has run, so the -1 default never overwrites a stored id.
        if (!loaded)
            return;
        print("---Save actual castle");
        SecurePrefs.instance.set("ActualCastle", actualCastle[0]);
    }

    public override void load()
    {
        print("---Load actual castle");
        set(SecurePrefs.instance.getInt("ActualCastle", -1));
        // With no stored castle, it falls back to the first available one, if there is one.
        if (actualCastle[0] == -1)
        {
            CastleValues cv = CastleAttrs.firstAvail();
            if (cv != null)
                set(cv.id);
        }
        loaded = true;
    }

    public void toMainMenu()
    {
        print("---To main menu");
        if (castle != null)
        {
            castle.gameObject.SetActive(true);
            castle.toMainMenu();
            // Asks for a bake once the castle is arranged for the main menu.
            bakeCastle();
        }
        else
            MainCamera.resetSize();
    }

    public void toEditMenu()
    {
        print("---To edit menu");
        if (castle != null)
        {
            castle.gameObject.SetActive(true);
            castle.toEditMenu();
        }
    }

    public void bakeCastle()
    {
        // Replaces the active slot's data, so Update waits for this new bake. castle must not be
        // null here.
        bakeData[actualBake] = new BakeCastleData();
        castle.bake(bakeData[actualBake]);
    }

    public void hideCastle()
    {
        if (castle != null)
            castle.gameObject.SetActive(false);
    }

    public void clearCastle()
    {
        if (castle != null)
        {
            // Destroys the castle at once rather than at frame end, before the unused-asset unload
            // runs.
            DestroyImmediate(castle.gameObject);
            Resources.UnloadUnusedAssets();
        }
    }

    private void _set(int s)
    {
        clearCastle();
        if (s != -1)
        {
            print("---Set actual castle to castle " + s);
            // Clears the flag, so bakeFinished returns false until the new castle's bake
            // completes.
            bake = false;
            castle = Instantiate(Resources.Load<GameObject>("Objects/Castles/" + CastleAttrs.attrs.castlesAttrs[s].name)).GetComponent<Castle>();
            castle.id = s;
            castle.transform.SetParent(transform, true);
        }
    }

    public void set(int s)
    {
        actualCastle[0] = s;
        _set(s);
        // Rebuilds the view for the current screen; only the main menu path starts a bake.
        if (CastleScreenManager.isEdit)
            toEditMenu();
        else
            toMainMenu();
    }

    public void toBinary(BinaryWriter f)
    {
        // Runs only while both stores use normal data.
        if (!MapsPersistenceManager.instance.isNormalMode() || !SecurePrefs.instance.isNormalMode())
            return;
        print("------------------------------");
        print("1 -- Converting castle to binary");
        // Writes from auxiliary data, then switches both stores back to normal data at the end.
        SecurePrefs.instance.editAuxData(null);
        MapsPersistenceManager.instance.editAuxData();
        // The write order is castle id, maps data, then the SaveLoad hash, and fromBinary reads in
        // that same order.
        f.Write(actualCastle[0]);
        foreach (MapPersistence mp in castle.GetComponentsInChildren<MapPersistence>())
        {
            // Each MapPersistence saves first, so saveMapsData writes the current map state.
            mp.save();
        }
        MapsPersistenceManager.instance.saveMapsData(f);
        DataHash data = new DataHash();
        foreach (SaveLoad sl in castle.GetComponentsInChildren<SaveLoad>())
        {
            sl.saveRaw(data);
        }
        data.save(f);
        SecurePrefs.instance.editNormalData();
        MapsPersistenceManager.instance.editNormalData();
    }

    public void fromBinary(BinaryReader f)
    {
        if (!MapsPersistenceManager.instance.isNormalMode() || !SecurePrefs.instance.isNormalMode())
            return;
        print("2 -- Building castle from binary");
        clearCastle();
        // Stores the own castle id in normal data before switching to auxiliary data.
        save();
        SecurePrefs.instance.editAuxData(null);
        MapsPersistenceManager.instance.editAuxData();
        SecurePrefs.instance.set("ActualCastle", f.ReadInt32());
        MapsPersistenceManager.instance.fromBinary(MapsPersistenceManager.instance.loadMapsData(f));
        SecurePrefs.instance.concatAuxData(DataHash.load(f));
        // load() now reads the castle id from auxiliary data and instantiates that castle through
        // set().
        load();
    }

    private void returnOriginalCastle()
    {
        // Returns unless both stores are on auxiliary data.
        if (MapsPersistenceManager.instance.isNormalMode() || SecurePrefs.instance.isNormalMode())
            return;
        print("3 -- Return to original castle");
        clearCastle();
        SecurePrefs.instance.editNormalData();
        MapsPersistenceManager.instance.editNormalData();
        // Reloads the own castle from normal data; in the main menu this bakes into slot 0, since
        // Update has already reset actualBake.
        load();
        print("----------------------------");
    }

    public Castle get()
    {
        return castle;
    }

    public CastleValues getAttrs()
    {
        // Throws when actualCastle[0] is -1.
        return CastleAttrs.attrs.castlesAttrs[actualCastle[0]];
    }

    public bool bakeFinished()
    {
        return bake;
    }

    public void setSecCastle(int i, BinaryReader f)
    {
        if (f != null)
        {
            // Must be set before fromBinary, so the bake that its load() starts lands in slot 1.
            actualBake = 1;
            fromBinary(f);
            // fromBinary has just put the read id into actualCastle[0]. It is copied to index i,
            // and index 0 is restored later when the own castle reloads.
            actualCastle[i] = actualCastle[0];
        }
        else
            actualCastle[i] = -1;
    }

    public void placeOnMap(MapLayer objects, int castleI, int castleJ, int i)
    {
        if (objects.validObject(castleObject, castleI, castleJ, 0))
        {
            TileObject t = Instantiate(castleObject.gameObject).GetComponent<TileObject>();
            t.originPos = CastleAttrs.attrs.castlesAttrs[actualCastle[i]].originOffset;
            // The render uses slot i's baked data, which matches actualCastle[i].
            t.GetComponentInChildren<CastleRender>().bakeData = bakeData[i];
            objects.placeObject(t, castleI, castleJ, 0);
            // Centres the object over its cols-by-lines footprint from the anchor tile, then
            // shifts it by the origin offset. For example, a 2-by-2 object adds one tile width and
            // one tile height.
            t.transform.position = objects.tileMap.tileToPoint(castleI, castleJ) + TileSize.width * t.cols * 0.5f + TileSize.height * t.lines * 0.5f - t.originPos;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Fires once per finished bake: slot 1 leads back to the own castle, and slot 0 sets the
        // flag.
        if (!bake && bakeData[actualBake] != null && bakeData[actualBake].finished)
        {
            if (actualBake == 1)
            {
                // Reset before returnOriginalCastle, so the own castle's new bake goes into slot
                // 0.
                actualBake = 0;
                returnOriginalCastle();
            }
            else
                bake = true;
        }
    }
}
