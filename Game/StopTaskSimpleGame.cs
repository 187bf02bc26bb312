using UnityEngine;

/// <summary>
/// The stop-signal task as the game plays it. TestEnd fires each time a trial ends.
/// </summary>
public class StopTaskSimpleGame : StopTask
{
    public event GameEvent TestEnd;

    void Awake()
    {
        ApplicationModel.stoptask = this;
    }

    protected override void nextTest()
    {
        base.nextTest();
        if (TestEnd != null)
        {
            TestEnd();
        }
    }
}
