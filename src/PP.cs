/*
 * Holds the PlayerPrefs key strings the game saves values under; callers may append more text, as
 * PlayerHealth adds the selected mode and level index to the stars key.
 */
using UnityEngine;

public class PP : MonoBehaviour {

    public static string SoundPrefs = "soprefs";
    public static string CashPrefs = "caprefs";

    public static string GoldPrefs = "Goprefs";
    /// <summary>
    /// Used as a prefix: star ratings are stored under this plus the selected mode plus
    /// selectedLevel minus one.
    /// </summary>
    public static string StarsPrefs = "Stprefs"; 

    public static string vehicleLockPrefs = "veloprefs";

    public static string levelLockPrefs = "levellockprefs";
    public static string levelLockPrefsMode2 = "levellockprefs2";

    public static string gunsUnlockPrefs = "guunprefs";

    public static string gunPropertiesPrefs = "guprprefs";

    public static string arrowsLockedPrefs = "arloprefs";

    public static string gun0 = "gun1prefs";
    public static string gun1 = "gun2prefs";
    public static string gun2 = "gun3prefs";

}
