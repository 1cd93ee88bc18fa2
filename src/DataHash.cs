/*
 * Saves and loads a string-keyed table of int or string values: save writes the entry count, then
 * for each entry its key, a bool telling whether the value is an int, and the value; load reads
 * that layout back.
 */
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Saved values by key: each an int or a string.
/// </summary>
public class DataHash : Dictionary<string, object> {
    public void save(BinaryWriter f) {
        f.Write(Count);
        foreach (KeyValuePair<string, object> e in this) {
            f.Write(e.Key);
            f.Write(e.Value is int);
            if (e.Value is int)
                f.Write((int)e.Value);
            else
                f.Write((string)e.Value);
        }
    }

    public static DataHash load(BinaryReader f) {
        DataHash data = new DataHash();
        for (int n = f.ReadInt32(); n > 0; n--) {
            string key = f.ReadString();
            data[key] = f.ReadBoolean() ? (object)f.ReadInt32() : f.ReadString();
        }
        return data;
    }
}
