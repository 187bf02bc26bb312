/*
 * Runs the stop-signal task scene with short timings and checks what it records in
 * ApplicationModel.data.stopData, its stop delay and its export. Each test calls start with a
 * fresh StopTaskInjection. It then drives trials through trial and wanted, which watch the text
 * the scene shows and answer the go symbol with the side it asks for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class StopTaskTests : IDisposable
{
    StopTaskScene scene;

    /// <summary>
    /// Test arguments follow the three timing defaults in the list given to Scene.start. The scene
    /// is kept in the field so the helpers can read what it shows.
    /// </summary>
    StopTaskScene start(params string[] args)
    {
        Globals.stopInjection = new StopTaskInjection();
        List<string> all = new List<string>(new string[] { "timeBeforeFixation=0", "fixationDurection=100", "showSymbolDurection=1000" });
        all.AddRange(args);
        scene = (StopTaskScene)Scene.start("stoptask", all.ToArray());
        return scene;
    }

    public void Dispose()
    {
        EngineLoop.Quit();
        ApplicationModel.loginName = "Guest";
        ApplicationModel.testKeyboard = true;
        Globals.stopInjection = new StopTaskInjection();
    }

    bool symbolShown()
    {
        return scene.sees.StartsWith("blue") || scene.sees.StartsWith("red");
    }

    /// <summary>
    /// Waits for the symbol and, unless a stop signal came by then, gives this answer to it.
    /// </summary>
    void trial(string key)
    {
        // Answering 0.45 s after the symbol appears leaves time for a stop signal to show first on
        // stop trials. Waiting until the symbol is gone makes the next call start on a fresh
        // trial.
        scene.playUntil(symbolShown, 10);
        scene.play(0.45);
        if (!scene.sees.Contains("stop") && key != null)
        {
            scene.command(key);
        }
        scene.playUntil(delegate() { return !symbolShown(); }, 10);
    }

    string wanted()
    {
        scene.playUntil(symbolShown, 10);
        // A blue symbol wants z and any other wants x.
        return scene.sees.StartsWith("blue") ? "z" : "x";
    }

    [Fact]
    public void sessionAnsweredAsAskedIsLoggedBlockByBlockAndExported()
    {
        ApplicationModel.loginName = Guid.NewGuid().ToString("N"); // one export a name and minute
        start("numberofTrials=3", "numberofblocks=2", "numberOfStopTrials=1");
        // Ten is a cap above the six trials the session holds, so a scene that never ends fails
        // the counts instead of looping.
        for (int i = 0; i < 10 && !scene.ended; i++)
        {
            trial(wanted());
        }

        List<StopData> answers = ApplicationModel.data.stopData;
        // Three trials in each of two blocks give 6 records, and one stop trial per block gives 2
        // stops. All succeed because go symbols get the wanted key and stop trials are withheld.
        Assert.Equal(6, answers.Count);
        int stops = 0;
        foreach (StopData d in answers)
        {
            Assert.True(d.success);
            stops += d.isStop ? 1 : 0;
        }
        Assert.Equal(2, stops);
        Assert.Equal(2, scene.blockEnds);
        Assert.True(scene.gameOver);
        int symbols = 0;
        foreach (string line in File.ReadAllLines(scene.exported))
        {
            string[] row = line.Split(',');
            if (row[1] == "SYMBOL")
            {
                symbols++;
                // For every SYMBOL row of the exported CSV, column 9 must be no less than column
                // 3.
                Assert.True(long.Parse(row[9]) >= long.Parse(row[3]));
            }
        }
        Assert.Equal(6, symbols);
    }

    [Fact]
    public void goTrialFailsOnTheWrongSideAndWithNoAnswer()
    {
        start("numberofTrials=3", "numberofblocks=1", "numberOfStopTrials=0");
        trial(wanted());
        // The second trial answers with the other side's key, right for a z symbol and left for an
        // x one. The third trial gives no answer.
        trial(wanted() == "z" ? "right" : "left");
        trial(null);

        List<StopData> answers = ApplicationModel.data.stopData;
        Assert.Equal(3, answers.Count);
        Assert.True(answers[0].success);
        Assert.False(answers[1].success);
        Assert.False(answers[2].success);
    }

    [Fact]
    public void withholdingOnAStopTrialRaisesTheDelayAndPressingLowersIt()
    {
        start("numberofTrials=2", "numberofblocks=1", "numberOfStopTrials=2");
        trial(null);
        Assert.True(ApplicationModel.data.getLatest().success);
        // Withholding on the first stop trial raises the delay to 300, and pressing z on the
        // second lowers it to 250: one step of 50 each way.
        Assert.Equal(300, scene.stopDelay());

        scene.playUntil(delegate() { return scene.sees.Contains("stop"); }, 10);
        scene.command("z");
        scene.playUntil(delegate() { return ApplicationModel.data.stopData.Count == 2; }, 10);
        Assert.False(ApplicationModel.data.getLatest().success);
        Assert.True(ApplicationModel.data.getLatest().isStop);
        Assert.Equal(250, scene.stopDelay());
    }

    [Fact]
    public void aStopSignalDueAfterTheAnswerWindowIsDroppedWithItsTrial()
    {
        // With stopTimeSet at 1200, each trial still yields one record and the session ends after
        // both.
        start("numberofTrials=2", "numberofblocks=1", "numberOfStopTrials=2", "usePastSessionStopTime=false", "stopTimeSet=1200", "timeBeforeFixation=500");
        trial(null);
        trial(null);
        Assert.True(scene.gameOver);
        Assert.Equal(2, ApplicationModel.data.stopData.Count);
    }

    [Fact]
    public void padAnswerIsReadByThePollingThread()
    {
        start("pad", "numberofTrials=1", "numberofblocks=1", "numberOfStopTrials=0");
        // With "pad" the answer is sent as lb or rb instead of z or x. The test then only waits
        // for the scene to end, so the recorded answer must come from reading the pad.
        scene.command(wanted() == "z" ? "lb" : "rb");
        scene.playUntil(delegate() { return scene.ended; }, 10);

        Assert.Single(ApplicationModel.data.stopData);
        Assert.True(ApplicationModel.data.getLatest().success);
        Assert.True(ApplicationModel.data.getLatest().time > 0);
    }
}
