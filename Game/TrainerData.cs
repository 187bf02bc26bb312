/*
 * Describes one trainer: its display texts, price, unlock state and the powers it grants in each
 * game type. DASH games use its TrainerBasic powers and JUMP games use its nBackEffect powers.
 * initPowers sets up the set that matches the player, and applyPowers forwards DASH events to
 * every power. Unlock state comes from Globals unless unlockOverride or Globals.unlockAll forces
 * it. The power descriptions can be joined with tildes, commas or newlines.
 */
using UnityEngine;

public class TrainerData : MonoBehaviour {
    

    public int id;
    public string planetName;
    public string heroName;
    public string planetDescription = "Description...";
    public int planetNumber;
    public string picName;
    public int cost = 10;
    public int group = -1;
    public bool unlockOverride = false;
    public  TrainerBasic[] powers;
    public  nBackEffect[] nbackPowers;
    /// <summary>
    /// TrainerHandler.Start sets this for trainers in its planets list.
    /// </summary>
    public int missionID;
    public  bool currentlyUnlockedStopTask = true;
    public bool currentlyUnlockedNback= true;

    /// <summary>
    /// Builds one quoted record ending in a semicolon and newline; for id 3 and cost 10 it gives
    /// "3","P","H","10","a~b~"; where each power description is followed by a tilde.
    /// </summary>
    public string getString()
    {
        return "\""+id+"\",\""+planetName+"\",\""+heroName+ "\",\"" + cost +"\",\""+powersStringTilda + "\";\n";
    }

    /// <summary>
    /// Runs only in DASH games; applyPowers makes the same check, so in JUMP games neither method
    /// touches the powers.
    /// </summary>
    public void initPowers(Runner player)
    {
        if (Globals.gameSelect == Globals.GAMETYPE.DASH)
        {
            for (int i = 0; i< powers.Length; i++)
            {
                powers[i].init(player);
            }
        }

    }

    /// <summary>
    /// Every power handles the event, and the result is true when any of them applied. It is false
    /// when the list is empty or the game is JUMP.
    /// </summary>
    public bool applyPowers(TrainerBasic.State state, bool onDoubleJump , bool onJump , bool onFall)
    {
        bool power = false ;
        if (Globals.gameSelect == Globals.GAMETYPE.DASH)
        {
            for (int i = 0; i < powers.Length; i++)
            {
                // handleEvent comes first so that every power gets the event; with power on the
                // left, || would skip the remaining powers once one had applied.
                power = powers[i].handleEvent(state, onDoubleJump, onJump, onFall ) || power;
            }
        }
        return power;

    }

    /// <summary>
    /// The JUMP counterpart of the DASH overload, giving each nBackEffect the launcher player.
    /// </summary>
    public void initPowers(PlayerLauncher player)
    {
        if (Globals.gameSelect == Globals.GAMETYPE.JUMP)
        {
            for (int i = 0; i < nbackPowers.Length; i++)
            {
                nbackPowers[i].init(player);
            }
        }

    }

    /// <summary>
    /// Asks Globals to unlock the trainer, by its id as a string, only if it is not already
    /// unlocked.
    /// </summary>
    public void unlock()
    {
        if (!isUnlocked)
        { 
            Globals.unlockTrainer(id.ToString());
        }    
    }
    /// <summary>
    /// True when either override is set; otherwise it returns what Globals has stored for this id.
    /// </summary>
    public bool isUnlocked
    {
        get
        {
            if (unlockOverride == true || Globals.unlockAll == true)
            {
                return true;
            }

            return Globals.isTrainerUnlocked(id.ToString());
        }
    }
    /// <summary>
    /// Each description is followed by a tilde, so powers "a" and "b" give "a~b~"; with no powers,
    /// or a game type other than DASH or JUMP, the result is empty.
    /// </summary>
    public string powersStringTilda
    {
        get
        {
            if (Globals.gameSelect == Globals.GAMETYPE.DASH)
            { 

                if (powers.Length > 0)
                {
                    string returnString = string.Empty;
                    for (int i = 0; i < powers.Length; i++)
                    {
                        returnString +=  powers[i].description +"~";

                    }
                    return returnString;
                }
            }
            else if (Globals.gameSelect == Globals.GAMETYPE.JUMP)
            {
                if (nbackPowers.Length > 0)
                {
                    string returnString = string.Empty;
                    for (int i = 0; i < nbackPowers.Length; i++)
                    {
                        returnString += nbackPowers[i].description + "~";

                    }
                    return returnString;
                }

            }

            return string.Empty;
        }
    }
    /// <summary>
    /// Works like powersStringTilda but uses commas, so the same powers give "a,b,".
    /// </summary>
    public string powersStringComma
    {
        get
        {
            if (Globals.gameSelect == Globals.GAMETYPE.DASH)
            {

                if (powers.Length > 0)
                {
                    string returnString = string.Empty;
                    for (int i = 0; i < powers.Length; i++)
                    {
                        returnString += powers[i].description + ",";

                    }
                    return returnString;
                }
            }
            else if (Globals.gameSelect == Globals.GAMETYPE.JUMP)
            {
                if (nbackPowers.Length > 0)
                {
                    string returnString = string.Empty;
                    for (int i = 0; i < nbackPowers.Length; i++)
                    {
                        returnString += nbackPowers[i].description + ",";

                    }
                    return returnString;
                }

            }

            return string.Empty;
        }
    }
    /// <summary>
    /// Newline-separated; unlike the other two, it skips null JUMP entries and returns a single
    /// space when there is nothing to show.
    /// </summary>
    public string powersString
    {
        get
        {
            if (Globals.gameSelect == Globals.GAMETYPE.DASH)
            {
                if (powers.Length > 0)
                {
                    string returnString = string.Empty;
                    for (int i = 0; i < powers.Length; i++)
                    {
                        returnString += powers[i].description + "\n";

                    }
                    return returnString;
                }
            }

            if (Globals.gameSelect == Globals.GAMETYPE.JUMP)
            {
                if (nbackPowers.Length > 0)
                {
                    string returnString = string.Empty;
                    for (int i = 0; i < nbackPowers.Length; i++)
                    {
                        if (nbackPowers[i] != null)
                        {
                            returnString += nbackPowers[i].description + "\n";
                        }

                    }
                    return returnString;
                }
            }

            return " ";
        }
    }
}
