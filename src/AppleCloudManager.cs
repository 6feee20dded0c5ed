/*
 * Saves and loads a single player-data string under the "PlayerData" key through Prime31's
 * P31Prefs, calling synchronize on each call. Loading returns whatever getString yields, and only
 * logs when the key exists.
 */
using UnityEngine;
using Prime31;


public static class AppleCloudManager
{
    public static void SaveToCloud(string str)
    {
        P31Prefs.setString("PlayerData", str);

        var isSave = P31Prefs.synchronize();
        Debug.Log(str);
        Debug.Log("Saved : " + isSave);
    }
    

    public static string LoadFromCloudOrNull()
    {
        if (P31Prefs.hasKey("PlayerData"))
        {
            Debug.Log("zlrk dltek");
        }

        P31Prefs.synchronize();
        var v = P31Prefs.getString("PlayerData");


        return v;
    }
}
