/*
 * Chooses the language from the "Lang" player preference, loads the matching JSON text asset from
 * Resources into a cached LangDictionary, and rebuilds that cache on Reload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LangFactory
{

    public enum LANGS { ES, EN}

    static LangDictionary instance;

    public static LANGS GetLang()
    {
        // An unset key reads as 0, which is ES, and any value other than EN also falls back to
        // Spanish.
        int language = PlayerPrefs.GetInt("Lang");
        if (language == (int)LANGS.EN)
            return LANGS.EN;
        else
            return LANGS.ES;
    }

    static string GetCurrentLang()
    {
        // The first call stores Spanish as the default.
        if (!PlayerPrefs.HasKey("Lang"))
            PlayerPrefs.SetInt("Lang", (int)LANGS.ES);
        int language = PlayerPrefs.GetInt("Lang");
        if (language == (int)LANGS.EN)
            return "LangEN";
        else
            return "LangES";
    }

    static LangDictionary LoadInstance()
    {
        string s = (Resources.Load("Langs/" + GetCurrentLang()) as TextAsset).text;
        return JsonUtility.FromJson<LangDictionary>(s);
    }

    public static void Reload()
    {
        instance = LoadInstance();
    }

    /// <summary>
    /// Loads on first use; later calls reuse the cache until Reload.
    /// </summary>
    public static LangDictionary GetDictionary()
    {
        if (instance == null)
            instance = LoadInstance();
        return instance;
    }

}
