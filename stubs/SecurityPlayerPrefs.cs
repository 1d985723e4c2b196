// Replacement for the third-party encrypted PlayerPrefs wrapper: values in a dictionary, saved to PlayerPrefs.txt, not encrypted.
using System.Collections.Generic;
using System.IO;

public static class SecurityPlayerPrefs
{
    const string file = "PlayerPrefs.txt";
    static Dictionary<string, string> prefs;

    // The first call reads the file back.
    static Dictionary<string, string> load()
    {
        if (prefs == null)
        {
            prefs = new Dictionary<string, string>();
            if (File.Exists(file))
            {
                foreach (string line in File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
                }
            }
        }
        return prefs;
    }

    public static void SetString(string key, string value)
    {
        load()[key] = value;
    }

    public static string GetString(string key, string defaultValue)
    {
        string value;
        return load().TryGetValue(key, out value) ? value : defaultValue;
    }

    public static void Save()
    {
        List<string> lines = new List<string>();
        foreach (KeyValuePair<string, string> pair in load())
        {
            lines.Add(pair.Key + "\t" + pair.Value);
        }
        File.WriteAllLines(file, lines);
    }
}
