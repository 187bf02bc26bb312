/*
 * Each frame, shows the name and power text of the trainer selected in the coverflow, or a rescue
 * hint naming its planet while that trainer is still locked.
 */
using UnityEngine;

public class TrainerNameHandler : MonoBehaviour 
{
    public dfCoverflow scroller;
    public TrainerHandler handler;

    private dfLabel label;

    public dfLabel powerDescriptionLabel;

	// Use this for initialization
    public void Start()
    {
        label = gameObject.GetComponent<dfLabel>();
    }

    private void Update()
    {
        if (scroller == null || handler == null || handler.trainers.Length == 0)
        {
            return;
        }

        // Clamps the coverflow index into the trainer array: with 5 trainers, index 7 reads entry
        // 4 and -1 reads entry 0.
        int i = Mathf.Max(0, Mathf.Min(handler.trainers.Length - 1, scroller.selectedIndex));

        var data = handler.trainers[i];

        if (data.isUnlocked)
        {
            label.Text = data.heroName;
            powerDescriptionLabel.Text = data.powersString;
        }
        else
        {
            label.Text = "?";
            powerDescriptionLabel.Text = "Rescue this hero from planet " + data.planetName + " in Mission Control.";
        }
    }
}
