/*
 * Keeps the tracked keys in step between local PlayerPrefs and the cloud store behind
 * iCloudPrefsWrapper, and each merge keeps the larger value. Awake subscribes to the store's
 * change event, initializes the wrapper and starts Play Game Services. Each change notification
 * passes the changed keys through HandleDecryptedKeyDidChange, which sends them by type to
 * HandleInt or HandleFloat. It then raises EventiCloudKeysChanged and refreshes the points. The
 * options-page toggle turns cloud use on or off, merges local values on enable and handles the
 * Play Game Services sign-in. Pausing saves the store, and resuming synchronizes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IDiCloudEventListener : MonoBehaviour 
{
    /// <summary>
    /// This is true only when the store is available and the user has enabled it; the setter
    /// changes only the user flag.
    /// </summary>
    public static bool iCloudEnabled
    {
        get { return iCloudPrefsWrapper.iCloudAvailable && iCloudPrefsWrapper.CloudEnabled; }
        set { iCloudPrefsWrapper.CloudEnabled = value; }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);

        FlurryWrapper.startSession("YOUR_FLURRY_API_KEY_1", "YOUR_FLURRY_API_KEY_2");
        FlurryWrapper.logEvent("Start Game", false);

        // OnDestroy removes this same handler before it saves.
        iCloudPrefsWrapper.AndroidCloudSlot.keyValueStoreDidChangeEvent += keyValueStoreDidChangeEvent;

        iCloudPrefsWrapper.Init();
        PlayGameServices.init("YOUR_CLIENT_ID.apps.googleusercontent.com", true, true, true);
    }

    void OnDestroy()
    {
        iCloudPrefsWrapper.AndroidCloudSlot.keyValueStoreDidChangeEvent -= keyValueStoreDidChangeEvent;
        iCloudPrefsWrapper.Save();
    }

    void OnEnable()
    {
        OptionsPage.EventBtniCloudPressed += EvBtniCloudPressed;
    }

    void OnDisable()
    {
        OptionsPage.EventBtniCloudPressed -= EvBtniCloudPressed;
    }
    
    /// <summary>
    /// Going to the background saves pending values; coming back pulls any remote changes.
    /// </summary>
    void OnApplicationPause(bool bPause)
    {
        if (bPause == true)
        {
            iCloudPrefsWrapper.Save();
        }
        else
        {
            iCloudPrefsWrapper.synchronize();
        }
    }
    
    void keyValueStoreDidChangeEvent(ArrayList keys)
	{
        Debug.Log("IDiCloudEventListener -> keyValueStoreDidChangeEvent -> Enabled = " + iCloudEnabled + " -> iCloud zmienily sie klucze = " + keys.Count);
        // While cloud use is off, remote changes are ignored and PlayerPrefs stays untouched.
        if (iCloudEnabled == false)
            return;

        foreach (string strKey in keys)
            HandleDecryptedKeyDidChange(strKey);  

        if (EventiCloudKeysChanged != null)
            EventiCloudKeysChanged();

        SaveGame.RefreshPoints();
    }

    public static event System.Action EventiCloudKeysChanged;
    private enum EKeyType { INT, FLOAT }

    /// <summary>
    /// Only keys listed here are merged, and each needs its value type; any other changed key is
    /// just logged as a warning.
    /// </summary>
    private Dictionary<string, EKeyType> m_vKeys = new Dictionary<string, EKeyType>()
                                                        {
                                                            { "Points", EKeyType.INT },
                                                        };

    public static bool m_biCloudEnabled = false;

    public static void SetInt(string strKey, int nValue)
    {
        if (iCloudEnabled == true)
            iCloudPrefsWrapper.setInt(strKey, nValue);

        // PlayerPrefs is written in every case, so the local copy stays current even with the
        // cloud off.
        PlayerPrefs.SetInt(strKey, nValue);
    }

    public static int GetInt(string strKey, int nDefaultVal)
    {
        if (iCloudEnabled == true)
            return iCloudPrefsWrapper.getInt (strKey, 0);

        return PlayerPrefs.GetInt(strKey, nDefaultVal);
    }

    void entitlementsMissingEvent()
	{
		Debug.Log("entitlementsMissingEvent");
	}

    public void FlushPlayerPrefsToiCloud()
    {
        if (iCloudEnabled == true)
        {
            Dictionary<string, EKeyType>.Enumerator iter = m_vKeys.GetEnumerator();
            while (iter.MoveNext())
                HandleDecryptedKeyDidChange(iter.Current.Key);

            SaveGame.RefreshPoints();
        }
    }
		
	void HandleDecryptedKeyDidChange(string strKey)
	{
        if (m_vKeys.ContainsKey(strKey) == true)
        {
            switch (m_vKeys[strKey])
            {
                case EKeyType.INT: HandleInt(strKey); break;
                case EKeyType.FLOAT: HandleFloat(strKey); break;
            }
        }
        else
            Debug.LogWarning("iCloud -> NIEZNANY KLUCZ: " + strKey + " -> TRZEBA SPRAWDZIC !!");
    }

    /// <summary>
    /// The larger value wins. With cloud 120 and prefs 80, prefs becomes 120 and the method returns
    /// true. With cloud 50 and prefs 80, the cloud becomes 80 and it returns false. Equal values
    /// change nothing.
    /// </summary>
    bool HandleInt(string strKey)
    {
        int nICloudValue = iCloudPrefsWrapper.getInt(strKey, 0);
        int nPrefsValue = PlayerPrefs.GetInt(strKey, 0);
        print("HandleInt = " + strKey + " iCloud = " + nICloudValue + " vs pp = " + nPrefsValue);
        if (nICloudValue > nPrefsValue)
        {
            PlayerPrefs.SetInt(strKey, nICloudValue);
            return true;
        }
        else if (nICloudValue < nPrefsValue)
            iCloudPrefsWrapper.setInt(strKey, nPrefsValue);

        return false;
    }

    /// <summary>
    /// Uses the same larger-wins rule as HandleInt, but for float values.
    /// </summary>
    bool HandleFloat(string strKey)
    {
        float fICloudValue = iCloudPrefsWrapper.getFloat(strKey, 0.0f);
        float fPrefsValue = PlayerPrefs.GetFloat(strKey, 0.0f);
        print("HandleFloat = " + strKey + " iCloud = " + fICloudValue + " vs pp = " + fPrefsValue);
        if (fICloudValue > fPrefsValue)
        {
            PlayerPrefs.SetFloat(strKey, fICloudValue);
            return true;
        }
        else if (fICloudValue < fPrefsValue)
            iCloudPrefsWrapper.setFloat(strKey, fPrefsValue);

        return false;
    }

    void EvBtniCloudPressed(bool bActive)
    {
        iCloudPrefsWrapper.CloudEnabled = bActive;

        // Enabling merges every tracked key at once, so the cloud and local values agree
        // immediately.
        if (bActive == true)
            FlushPlayerPrefsToiCloud();

        if (bActive == true)
        {
            if (PlayGameServices.isSignedIn() == false)
                PlayGameServices.authenticate();
            return;
        }

        // Disabling while the store is available and the player is signed in marks the store
        // unavailable and signs out.
        if (iCloudPrefsWrapper.iCloudAvailable == true)
        {
            if (PlayGameServices.isSignedIn() == true)
            {
                iCloudPrefsWrapper.iCloudAvailable = false;
                PlayGameServices.signOut();
            }
        }
    }

    /// <summary>
    /// Removes each tracked key that exists in the cloud store and leaves PlayerPrefs as it is.
    /// </summary>
    void Clear_iCloud()
    {
        Dictionary<string, EKeyType>.Enumerator iter = m_vKeys.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iCloudPrefsWrapper.hasKey(iter.Current.Key) == true)
                iCloudPrefsWrapper.removeObjectForKey(iter.Current.Key);
        }
    }
}
