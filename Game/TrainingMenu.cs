/*
 * Menu panel for choosing a game type. On Start it destroys any leftover trainer object. In
 * stand-alone mode it opens the gender panel when the chosen game's play count is zero, and
 * otherwise it saves. selectDash and selectJump set Globals.gameSelect before loading the next
 * panel. Settings are saved again each time the parent panel becomes visible.
 */
using UnityEngine;

public class TrainingMenu : MonoBehaviour
{
    public PanelHandler handler;
    public dfPanel panelToLoad;
    public dfPanel genderPanel;
    dfPanel thisPanel;

    void Start()
    {
        thisPanel = this.GetComponentInParent<dfPanel>();
        thisPanel.IsVisibleChanged += new PropertyChangedEventHandler<bool>(visible_changed);

        if (Globals.trainer != null)
        {
            Destroy(Globals.trainer.gameObject);
        }

        if (Globals.standAlone && Globals.stoptaskplayed == 0 && Globals.gameSelect == Globals.GAMETYPE.DASH)
        {
            openGenderPanel();
        }
        else if (Globals.standAlone && Globals.nbackplayed == 0 && Globals.gameSelect == Globals.GAMETYPE.JUMP)
        {
            openGenderPanel();
        }
        else
        {
            Globals.save();
        }
    }

    public void openGenderPanel()
    {
        handler.loadPanel(genderPanel);
    }

	public void selectDash()
	{
		Globals.gameSelect = Globals.GAMETYPE.DASH;
		handler.loadPanel(panelToLoad);
	}

	public void selectJump()
	{
		Globals.gameSelect = Globals.GAMETYPE.JUMP;
		handler.loadPanel(panelToLoad);
	}

    void testPlayMovie()
    {
    }

    /// <summary>
    /// Saves only when the panel is shown, never when it is hidden.
    /// </summary>
    void visible_changed(dfControl control, bool value)
    {
        if (!value)
        {
            return;
        }

        Globals.save();

    }

    /// <summary>
    /// IsBoy is the negation of Globals.gender, so exactly one of IsBoy and IsGirl is true.
    /// </summary>
    public bool IsBoy
    {
        get
        {
            return !Globals.gender;
        }
    }

    public bool IsGirl
    {
        get
        {
            return Globals.gender;
        }
    }

    public string playerNsame
    {
        get
        {
            return Globals.name;
        }
    }
    
    public void openGameCenter()
    {
        GameCenterHandler.showLeaderBoard();
    }
}
