using UnityEngine;

/// <summary>
/// The game's shared settings and progress. gender, name, stoptaskplayed and nbackplayed are read
/// from PlayerPrefs when Globals is first used, and save writes them back.
/// </summary>
public static class Globals
{
    public static nBackInjection nbackInjection = new nBackInjection();
    public static StopTaskInjection stopInjection = new StopTaskInjection();
    public static bool standAlone;
    public static bool testKeyboard = true;
    public static bool pause;
    public static bool oneHitEnd;
    public static bool isAssessment;
    public static int nbacktype;
    public static TrainerData trainer;
    public static bool loadMenu;
    public static bool doPlatforms = true;
    public static bool unlockAll;

    public enum GAMETYPE { DASH, JUMP };
    public static GAMETYPE gameSelect = GAMETYPE.DASH;

    /// <summary>
    /// False means boy.
    /// </summary>
    public static bool gender = PlayerPrefs.GetInt("gender") == 1;
    public static string name = PlayerPrefs.GetString("name");
    public static int stoptaskplayed = PlayerPrefs.GetInt("stoptaskplayed");
    public static int nbackplayed = PlayerPrefs.GetInt("nbackplayed");

    public static DataHandler data
    {
        get { return ApplicationModel.data; }
    }

    public static void save()
    {
        PlayerPrefs.SetInt("gender", gender ? 1 : 0);
        PlayerPrefs.SetString("name", name);
        PlayerPrefs.SetInt("stoptaskplayed", stoptaskplayed);
        PlayerPrefs.SetInt("nbackplayed", nbackplayed);
        PlayerPrefs.Save();
        Debug.Log("saved");
    }

    /// <summary>
    /// Unlocks are kept in PlayerPrefs by trainer id.
    /// </summary>
    public static void unlockTrainer(string id)
    {
        PlayerPrefs.SetInt("trainer" + id, 1);
    }

    public static bool isTrainerUnlocked(string id)
    {
        return PlayerPrefs.GetInt("trainer" + id) == 1;
    }
}
