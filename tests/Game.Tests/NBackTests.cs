/*
 * Runs the n-back scene with settings passed as arguments, answers trials through commands, and
 * checks the recorded answers in ApplicationModel.data.nbackData, the flashed text and the
 * exported log. Every run gets nbacktype=3 and timeBeforeFixation=0 added to its arguments.
 * Dispose resets the login name, keyboard, assessment and injection globals that runs change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class NBackTests : IDisposable
{
    NBackScene scene;

    NBackScene start(params string[] args)
    {
        Globals.nbackInjection = new nBackInjection();
        List<string> all = new List<string>(args);
        all.Add("nbacktype=3");
        all.Add("timeBeforeFixation=0");
        scene = (NBackScene)Scene.start("nback", all.ToArray());
        return scene;
    }

    public void Dispose()
    {
        EngineLoop.Quit();
        ApplicationModel.loginName = "Guest";
        Globals.testKeyboard = true;
        Globals.isAssessment = false;
        Globals.nbackInjection = new nBackInjection();
    }

    List<NBackData> answers()
    {
        return ApplicationModel.data.nbackData;
    }

    /// <summary>
    /// Waits for the symbol of this trial and gives it this answer.
    /// </summary>
    void answer(int trial, string line)
    {
        // Sending the command only after this trial's symbol is shown ties the answer to this
        // trial. The second wait holds until the scene has recorded it.
        scene.playUntil(delegate() { return scene.shown.Count > trial; }, 10);
        scene.command(line);
        scene.playUntil(delegate() { return answers().Count > trial; }, 10);
    }

    [Fact]
    public void sessionAnsweredByTouchIsLoggedAndExported()
    {
        ApplicationModel.loginName = Guid.NewGuid().ToString("N"); // one export a name and minute
        start("numberofTrials=3", "nBack=1", "numberOfChoices=3", "fixationDurection=100", "showSymbolDurection=1500");
        answer(0, "l");
        answer(1, "r");
        answer(2, "l");
        scene.play(10);

        Assert.True(scene.ended);
        Assert.Equal(3, answers().Count);
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal(i, answers()[i].num);
            // Trials 0 and 2 were answered "l", so repeat is true there: "l" claims a match and
            // "r" denies one.
            Assert.Equal(i != 1, answers()[i].repeat);
            Assert.Equal(scene.shown[i], answers()[i].currentTag);
        }
        int symbols = 0;
        foreach (string line in File.ReadAllLines(scene.exported))
        {
            string[] row = line.Split(',');
            symbols += row[1] == "SYMBOL" ? 1 : 0;
            if (row[1] == "FIXATE" || row[1] == "RESPONSE")
            {
                // FIXATE rows carry their duration in field 6, and RESPONSE rows a value in field
                // 4. Both are positive here, with fixation set to 100.
                Assert.True(long.Parse(row[row[1] == "FIXATE" ? 6 : 4]) > 0);
            }
        }
        Assert.Equal(3, symbols);
    }

    [Fact]
    public void matchAnswerIsRightOnlyOnTheSymbolNBackBeforeAndNoMatchOtherwise()
    {
        UnityEngine.Random.InitState(8); // two-back symbols: none, none, same, same, other, other
        start("numberofTrials=6", "nBack=2", "numberOfChoices=2", "fixationDurection=0", "showSymbolDurection=1500");
        string cases = string.Empty;
        for (int i = 0; i < 6; i++)
        {
            answer(i, i % 2 == 0 ? "l" : "r");
            // The first two trials have no symbol two back, so they count as no match.
            bool same = i >= 2 && scene.shown[i] == scene.shown[i - 2];
            Assert.Equal(answers()[i].repeat == same, answers()[i].success);
            cases += (answers()[i].repeat ? "l" : "r") + (i < 2 ? "none" : same ? "same" : "other") + " ";
        }
        // This expected string shows that the two answers between them met each of the three
        // cases.
        Assert.Equal("lnone rnone lsame rsame lother rother ", cases);
    }

    [Fact]
    public void timeoutIsAFailureFlashedTooSlowExceptInAnAssessment()
    {
        start("numberofTrials=1", "nBack=1", "numberOfChoices=3", "fixationDurection=0", "showSymbolDurection=200");
        scene.play(10);
        Assert.Single(answers());
        Assert.False(answers()[0].success);
        Assert.False(answers()[0].repeat);
        // Left unanswered, the single trial is recorded as a failed no-match and flashed as TOO
        // SLOW. In an assessment it is recorded the same way, but nothing is flashed.
        Assert.Equal("TOO SLOW", scene.flashText);

        EngineLoop.Quit();
        Globals.isAssessment = true;
        start("numberofTrials=1", "nBack=1", "numberOfChoices=3", "fixationDurection=0", "showSymbolDurection=200");
        scene.play(10);
        Assert.Single(answers());
        Assert.False(answers()[0].success);
        Assert.Null(scene.flashText);
    }

    [Fact]
    public void afterForceNSymbolsWithoutAMatchTheNextMatches()
    {
        UnityEngine.Random.InitState(2); // unforced, the fourth draw would differ from the third
        start("numberofTrials=4", "nBack=1", "numberOfChoices=3", "fixationDurection=0", "showSymbolDurection=100");
        scene.play(10);

        Assert.Equal(4, scene.shown.Count);
        // No match came in the first three symbols, so the fourth was made to match the third.
        Assert.NotEqual(scene.shown[0], scene.shown[1]);
        Assert.NotEqual(scene.shown[1], scene.shown[2]);
        Assert.Equal(scene.shown[2], scene.shown[3]);
    }

    [Fact]
    public void padAnswerIsReadByThePollingThread()
    {
        // With "pad" among the arguments, "lb" answers through the pad and is recorded as a match.
        // Its recorded time is above 0 and at most 1.
        start("pad", "numberofTrials=1", "nBack=1", "numberOfChoices=3", "fixationDurection=0", "showSymbolDurection=1500");
        answer(0, "lb");

        Assert.Single(answers());
        Assert.True(answers()[0].repeat);
        Assert.True(answers()[0].time > 0 && answers()[0].time <= 1);
    }
}
