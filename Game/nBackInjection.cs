using UnityEngine;

/// <summary>
/// Settings copied into BasicNBack by doInjectoin. Durations are in milliseconds. nbacktype -1
/// picks a random choice set.
/// </summary>
public class nBackInjection
{
    public int numberofTrials = 30;
    public int nBack = 2;
    public int nbacktype = -1;
    public int numberOfChoices = 8;
    public int timeBeforeFixation = 1000;
    public int fixationDurection = 500;
    public int showSymbolDurection = 1500;
}
