using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A text of the game by its key in the strings table, Resources/Strings.txt: a key a line, then
/// its text in each language that the first line names, split by tabs.
/// </summary>
[System.Serializable]
public class TextLang {
    public string key;

    private static Dictionary<string, string> table;

    public string get() {
        return get(key);
    }

    /// <summary>
    /// The text in the player's language, else in the table's first.
    /// </summary>
    public static string get(string key) {
        if (table == null) {
            table = new Dictionary<string, string>();
            string[] lines = Resources.Load<TextAsset>("Strings").text.Split('\n');
            int lang = System.Array.IndexOf(lines[0].Trim().Split('\t'), System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName);
            foreach (string line in lines) {
                string[] texts = line.Trim().Split('\t');
                if (texts.Length > 1)
                    table[texts[0]] = texts[lang > 0 ? lang : 1];
            }
        }
        return table[key];
    }
}
