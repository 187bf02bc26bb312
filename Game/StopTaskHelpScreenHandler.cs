/*
 * Chooses the help sprite at start-up: standaloneHelp is shown and help hidden when
 * Globals.standAlone is set, and the reverse otherwise.
 */
using UnityEngine;

public class StopTaskHelpScreenHandler : MonoBehaviour
{

    public dfSprite help;
    public dfSprite standaloneHelp;

    // Use this for initialization
    void Start()
    {
        if (Globals.standAlone)
        {
            help.IsVisible = false;
            standaloneHelp.IsVisible = true;
        }
        else
        {
            help.IsVisible = true;
            standaloneHelp.IsVisible = false;
        }
    }

}
