/*
 * Saves each hunt cabin's start time in SecurePrefs under the layer's preName plus "huntCabin" and
 * the cell. On enable, restoring waits for the next Update. save does nothing until that restore
 * has run.
 */
using UnityEngine;

public class HuntCabinsMap : SaveLoad {
    public MapLayer map;

    private bool started = false;

    public override void Update()
    {
        // Runs once per enable, reading the time for every cell that holds a cabin.
        if (started)
        {
            // Uploads are switched off around the batch and switched back on after it.
            SecurePrefs.instance.disableUpload();
            for (int i = 0; i < map.tileMap.lines; i++)
            {
                for (int j = 0; j < map.tileMap.cols; j++)
                {
                    if (map.getObject(i, j) != null)
                    {
                        HuntCabinObject hc = map.getObject(i, j).GetComponent<HuntCabinObject>();
                        if (hc != null)
                        {
                            // Times are stored as DateTime.ToBinary strings. A missing key falls
                            // back to now, so that cabin starts an empty bar.
                            hc.t = System.DateTime.FromBinary(long.Parse(SecurePrefs.instance.getString(map.GetComponent<MapPersistence>().preName + "huntCabin" + i + "," + j + ".t=", System.DateTime.Now.ToBinary().ToString())));
                        }
                    }
                }
            }
            SecurePrefs.instance.enableUpload();
            started = false;
        }
    }

    private void OnEnable()
    {
        started = true;
    }

    public override void save()
    {
        // Saving before the restore would write the times from before the restore over the stored
        // ones.
        if (started)
        {
            return;
        }

        SecurePrefs.instance.disableUpload();
        for (int i = 0; i < map.tileMap.lines; i++)
        {
            for (int j = 0; j < map.tileMap.cols; j++)
            {
                if(map.getObject(i,j) != null)
                {
                    HuntCabinObject hc = map.getObject(i, j).GetComponent<HuntCabinObject>();
                    if(hc != null)
                    {
                        SecurePrefs.instance.set(map.GetComponent<MapPersistence>().preName + "huntCabin" + i + "," + j + ".t=", hc.t.ToBinary().ToString());
                    }
                }
            }
        }
        SecurePrefs.instance.enableUpload();
    }

    /// <summary>
    /// Left empty because restoring happens in Update.
    /// </summary>
    public override void load()
    {

    }
}
