/*
 * Holds the MapValues of every map. It looks them up by name, unlocks a map when bought, loads map
 * prefabs from Resources to show or destroy, and saves each map's locked flag by its index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Maps : SaveLoad {
    public MapValues[] mapsAttrs;
    private Map map;

    /// <summary>
    /// Filled from mapsAttrs on the first lookup of a name it doesn't hold.
    /// </summary>
    private Dictionary<string , MapValues> hash = new Dictionary<string, MapValues>();

    private bool loaded = false;

    public MapValues get(string name)
    {
        if(!hash.ContainsKey(name))
        {
            for(int i = 0; i < mapsAttrs.Length; i++)
            {
                MapValues a = mapsAttrs[i];
                hash.Add(a.name, a);
            }
        }
        return hash[name];
    }

    public bool isLocked(string name)
    {
        return get(name).isLocked;
    }

    public int getPrice(string name)
    {
        return get(name).price;
    }

    public void buy(string name)
    {
        MapValues value = get(name);
        // The map unlocks only when the full price can be removed. Either way a success or failure
        // sound plays.
        if (Money.canRemove(value.price))
        {
            value.isLocked = false;
            Sounds.PlayBuySellSucess();
            Money.remove(value.price, null, name);
        } else
        {
            Sounds.PlayBuySellFailed();
        }
    }

    public void showMap(string name)
    {
        // The instance comes from Resources at "Objects/Maps/" plus the name. It stays inactive
        // until showMap() without arguments is called.
        GameObject o = Object.Instantiate(Resources.Load<GameObject>("Objects/Maps/" + name));
        map = o.GetComponent<Map>();
        map.gameObject.SetActive(false);
    }

    public void exitMap()
    {
        if (map != null)
        {
            GameObject.Destroy(map.gameObject);
            // Unloads assets that are no longer referenced once the map instance is destroyed.
            Resources.UnloadUnusedAssets();
        }
    }

    public void showMap()
    {
        map.gameObject.SetActive(true);
    }

    public string getMapName()
    {
        return map.name;
    }

    public override void save()
    {
        // Skipped before load so the default flags don't overwrite the stored ones.
        if (!loaded)
        {
            return ;
        }

        SecurePrefs.instance.disableUpload();
        for (int i = 0; i < mapsAttrs.Length; i++)
        {
            // Keys use the array index ("maplocked0", "maplocked1", ...), so mapsAttrs must keep
            // its order between saves.
            SecurePrefs.instance.set("maplocked" + i, mapsAttrs[i].isLocked ? 1 : 0);
        }
        SecurePrefs.instance.enableUpload();
    }

    public override void load()
    {
        SecurePrefs.instance.disableUpload();
        for (int i = 0; i < mapsAttrs.Length; i++)
        {
            // A missing key keeps the flag already set on the entry.
            mapsAttrs[i].isLocked = SecurePrefs.instance.getInt("maplocked" + i, mapsAttrs[i].isLocked ? 1 : 0) == 1;
        }
        SecurePrefs.instance.enableUpload();

        loaded = true;
    }
}
