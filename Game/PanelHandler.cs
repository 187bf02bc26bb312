using UnityEngine;

/// <summary>
/// Shows one menu panel at a time. loadPanel hides the current panel and shows the new one.
/// </summary>
public class PanelHandler : MonoBehaviour {

    public dfPanel currentPanel;

    public void loadPanel(dfPanel panel)
    {
        if (currentPanel != null)
        {
            currentPanel.IsVisible = false;
        }
        panel.IsVisible = true;
        currentPanel = panel;
    }
}
