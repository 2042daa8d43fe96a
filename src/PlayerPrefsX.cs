using UnityEngine;

/// <summary>
/// Arrays in PlayerPrefs, stored as one string with '|' between the entries.
/// </summary>
public static class PlayerPrefsX
{
    private const char Separator = '|';

    /// <summary>
    /// A missing key gives { "" }, which CharacterLoader reads as "no entries".
    /// </summary>
    public static string[] GetStringArray(string key)
    {
        return PlayerPrefs.GetString(key, "").Split(Separator);
    }

    public static void SetStringArray(string key, string[] value)
    {
        PlayerPrefs.SetString(key, string.Join(Separator, value));
    }
}
