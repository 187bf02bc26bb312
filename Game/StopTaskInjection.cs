/*
 * Plain settings object that StopTask copies into its own fields when it starts; these defaults
 * apply to any field the creator leaves alone, and timeBeforeFixation defaults to 0.
 */
using UnityEngine;

public class StopTaskInjection
{
    public bool isAssessment = false;

    public int numberofTrials = 24;
    public int numberofblocks = 4;
    public int fixationDurection = 500;
    public int showSymbolDurection = 1000;


    public int timeBeforeFixation;
    public int forceDelayBetweenTests = 0;

    public int numberOfStopTrials = 6;
    public int stopTimeSet = 250;
    public bool usePastSessionStopTime = true;
    public bool firstBlockOnlyGoTrials = false;
    public bool disableJump = false;

    public bool trackGameplay = true;
    public bool trackPrePress = true;
    public bool displayStopTrials = true;
}
