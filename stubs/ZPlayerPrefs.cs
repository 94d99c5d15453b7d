// Stand-in for ZPlayerPrefs, an encrypted-PlayerPrefs plug-in that no registry serves. Nothing in the
// game writes through it, so it reads the plain int PlayerPrefs holds under the key, with no cipher.
using UnityEngine;

public static class ZPlayerPrefs
{
    public static int GetInt(string key, int defaultValue, bool isDecrypt)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }
}
