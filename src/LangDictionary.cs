/*
 * Holds translation pairs deserialized from JSON and looks keys up by a linear scan.
 */
using UnityEngine;

[System.Serializable]
public class LangDictionary
{
    public LangEntry[] entries;

    public string GetTranslation(string key)
    {
        foreach(LangEntry entry in entries)
        {
            if(entry.key == key)
            {
                return entry.value;
            }
        }
        // A missing key returns a marked string holding the key rather than null.
        return "NOT FOUND: "+key;
    }

}

[System.Serializable]
public class LangEntry
{
    public string key;
    public string value;
}
