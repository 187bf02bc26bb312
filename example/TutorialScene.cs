// Scene "tutorial": the guided steps of the stop-signal task beside the runner.
using System;
using UnityEngine;

public class TutorialScene : StopTaskScene
{
    public StopTaskTutorial tutorial;
    public StopTaskTutorial.TutorialState tutorialStep;

    public override object settings()
    {
        // No settings object, unlike the base scene.
        return null;
    }

    /// <summary>
    /// The base build is not called. helpScreen stays null, so the base frame prints no help line,
    /// and GameOver is never hooked, so no export happens.
    /// </summary>
    public override void build(string[] words)
    {
        ApplicationModel.testKeyboard = true;
        // Cleared so that the check after a Next click can tell whether the tutorial moved on to
        // "Loading".
        Application.loadedLevelName = "";
        Runner runner = new GameObject("Player").AddComponent<Runner>();
        tutorial = wire<StopTaskTutorial>();
        // The base members, such as stopDelay and printAnswers, work on the tutorial through task.
        task = tutorial;
        tutorial.player = runner;
        tutorial.assessmentOverlord = new GameObject("assessmentOverlord");
        tutorial.jump = control<dfPanel>("jump panel");
        tutorial.fixate = control<dfPanel>("fixate panel");
        tutorial.left = control<dfPanel>("left panel");
        tutorial.right = control<dfPanel>("right panel");
        tutorial.stop = control<dfPanel>("stop panel");
        tutorial.touchEnemy = control<dfPanel>("touchEnemy panel");
        tutorial.all = control<dfPanel>("all panel");
        tutorial.bg = control<dfSprite>("bg");
        tutorial.nextButton = control<dfButton>("next button");
    }

    /// <summary>
    /// A control, hidden at first, that says when it is shown or hidden.
    /// </summary>
    static T control<T>(string name) where T : dfControl
    {
        T c = new GameObject(name).AddComponent<T>();
        // The control is hidden before the handler is attached, so this first hide prints nothing;
        // only later changes print.
        c.IsVisible = false;
        c.IsVisibleChanged += delegate(dfControl control, bool visible)
        {
            Console.WriteLine((visible ? "shown: " : "hidden: ") + name);
        };
        return c;
    }

    public override void command(string line)
    {
        if (line == "jump")
        {
            Input.Press("Jump");
        }
        else if (line == "next")
        {
            tutorial.nextClicked();
            // The scene ends only when the click has set the level name to "Loading".
            ended = Application.loadedLevelName == "Loading";
        }
        else
        {
            base.command(line);
        }
    }

    public override void frame()
    {
        base.frame();
        // A step is printed only when it changes.
        if (tutorial.currentStateTutorial != tutorialStep)
        {
            tutorialStep = tutorial.currentStateTutorial;
            Console.WriteLine("step: " + tutorialStep);
        }
    }
}
