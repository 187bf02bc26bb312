/*
 * Walks a player through the stop task on top of StopTaskSimpleGame. currentStateTutorial moves
 * from ToJump through ToFixate, ToLeft, ToRight, PracticeSymbols, ToStop and PracticeAll. Most
 * steps show an instruction panel with the shared background and Next button, usually pausing the
 * game, and nextClicked hides the panel and moves on. The runner's jump event and the ShowSymbol,
 * ShowStop and TestEnd events drive the step changes. Each practice block starts when a new
 * StopTaskInjection is built and passed to doInjectoin, and the last Next returns to the menu
 * through the Loading scene.
 */
using UnityEngine;

public class StopTaskTutorial : StopTaskSimpleGame {

    public enum TutorialState
    {
        ToJump,
        ToFixate,
        ToLeft,
        ToRight,
        ToStop,
		TouchEnemy,
        PracticeSymbols,
        PracticeAll,
    }

    public StopTaskTutorial.TutorialState currentStateTutorial;
    public GameObject assessmentOverlord;
    public Runner player;
    public LevelGenerator levelGenerator;
    public StopTaskIntroScreenHandler textDisplay;
    public dfButton nextButton;
    public dfPanel jump;
    public dfPanel fixate;
    public dfPanel left;
    public dfPanel right;
    public dfPanel stop;
    public dfPanel touchEnemy;
    public dfPanel all;
    public dfSprite bg;

    void Start()
    {
        currentState = ProjectState.DONOTHING;
        stopInjection = new StopTaskInjection();
        stopInjection.numberofblocks = 1;
        stopInjection.numberOfStopTrials = 0;
        stopInjection.numberofTrials = 100;
        base.Start();
        currentStateTutorial = TutorialState.ToJump;
        // Stop signals stay off until testTrials switches them on when the symbol practice ends.
        stopTask = false;
        jump.IsVisible = true;
        bg.IsVisible = true;
    }

    protected override void nextTest()
    {
        base.nextTest();
    }

    /// <summary>
    /// Runs before Start: clears Globals.trainer, registers this object as
    /// ApplicationModel.stoptask, spawns the assessment object, turns off speed gains, and then
    /// subscribes to the jump, symbol, stop and test-end events.
    /// </summary>
    void Awake()
    {
        Globals.trainer = null;
		ApplicationModel.stoptask = this;
        Instantiate(assessmentOverlord);
        player.correctRunIncrease = 0;
        player.gradiualIncrease = 0;
        Globals.isAssessment = true;
		player.DoJump += new Runner.GameEvent(didJumpOrTouch);
		ShowSymbol += new GameEvent(showSymbol);
		ShowStop += new GameEvent(showStop);
		TestEnd += new GameEvent(completeTest);
    }

    /// <summary>
    /// Clears the assessment flag, restores normal time if it was slowed, and then ends testing.
    /// </summary>
    void OnDestroy()
    {
        Globals.isAssessment = false;
        if (Time.timeScale < 1)
            Time.timeScale = 1f;
        this.quitTesting();
    }

    void Update()
    {
        base.Update();	
    }

	void didJumpOrTouch()
	{
        // Only a jump made on the first step while the runner is up moves the tutorial on; every
        // later jump is ignored here.
        if (currentStateTutorial == TutorialState.ToJump && player.isUp)
        {
            jump.IsVisible = false;
            bg.IsVisible = false;
			// Set very long while the fixation panel is shown; nextClicked drops it to 0 to start
			// the first trial.
			WAITINGBEFORETIME = 600000;
            fixate.IsVisible = true;
            bg.IsVisible = true;
            currentStateTutorial = TutorialState.ToFixate;
            nextButton.IsVisible = true;
        }
    }

    /// <summary>
    /// Pauses and shows the left or right panel only on those two steps; in any other step the
    /// symbol appears with no panel.
    /// </summary>
    public void showSymbol()
    {
        if (currentStateTutorial == TutorialState.ToLeft)
        {
            left.IsVisible = true;
            bg.IsVisible = true;
            nextButton.IsVisible = true;
            Globals.pause = true;

        }
        else if (currentStateTutorial == TutorialState.ToRight)
        {
            right.IsVisible = true;
            bg.IsVisible = true;
            nextButton.IsVisible = true;
            Globals.pause = true;
        }
    }

    public void showStop()
    {
        Debug.Log(currentStateTutorial);
        if (currentStateTutorial == TutorialState.ToStop)
        {
            stop.IsVisible = true;
            bg.IsVisible = true;
            nextButton.IsVisible = true;
            Globals.pause = true;

        }
    }

    /// <summary>
    /// Runs when a trial ends and reads the latest stored result: a success on ToLeft moves on to
    /// ToRight, and a success on ToRight starts the symbol practice.
    /// </summary>
    public void completeTest()
    {
        var data = ApplicationModel.data.getLatest();
        // A failed trial leaves the state unchanged, so the same step repeats with the same symbol.
        if (currentStateTutorial == TutorialState.ToLeft)
        {
            if (data.success == true)
            {
                // A fixed choice of 0.9 replaces the 0.1 set for the ToLeft trial and is used for
                // the ToRight trial.
                choice = 0.9f;
                randomChoice = false;
                currentStateTutorial = TutorialState.ToRight;
            }
        }
        else if (currentStateTutorial == TutorialState.ToRight)
        {
            if (data.success == true)
            {
                currentStateTutorial = TutorialState.PracticeSymbols;
                randomChoice = true;
                // Two blocks of 6 trials with no stop trials and random symbols again; testTrials
                // watches the trial count to end this practice.
                stopInjection = new StopTaskInjection();
                stopInjection.numberofblocks = 2;
                stopInjection.numberOfStopTrials = 0;
                stopInjection.numberofTrials = 6;
                this.doInjectoin(stopInjection);
            }
        }
    }

    

    /// <summary>
    /// Replaces the base trial-count check. When trialsCount passes numberofTrials (-1 skips the
    /// check), the symbol practice turns into the ToStop step with stop signals forced on, and the
    /// final practice shows the closing panel. In both cases trialsCount goes back to 1, and every
    /// other step does nothing here.
    /// </summary>
    protected override void testTrials()
    {
        if (numberofTrials != -1 && this.trialsCount > numberofTrials)
        {
            if (currentStateTutorial == TutorialState.PracticeSymbols)
            {
                currentStateTutorial = TutorialState.ToStop;
                // forceStop stays on until Next on the ToStop panel clears it.
                forceStop = true;
                stopTask = true;
                trialsCount = 1;
            }
            else if (currentStateTutorial == TutorialState.PracticeAll)
            {
                all.IsVisible = true;
                bg.IsVisible = true;
                nextButton.IsVisible = true;
                Globals.pause = true;
                trialsCount = 1;
            }
        }
    }

    /// <summary>
    /// Handles the shared Next button according to the current step. For ToLeft and ToRight it only
    /// hides the panel and unpauses, because completeTest makes those step changes.
    /// </summary>
    public void nextClicked()
    {
        if (currentStateTutorial == TutorialState.ToFixate)
        {
            fixate.IsVisible = false;
            bg.IsVisible = false;
            nextButton.IsVisible = false;
            // enterState starts a trial at once (WAITINGBEFORETIME is 0 below), with a 2000
            // fixation time.
            FOCUSSHOWTIME = 2000;
            currentState = ProjectState.WAITINGBEFORE;
            enterState = true;
            choice = 0.1f;
            randomChoice = false;
            currentStateTutorial = TutorialState.ToLeft;
            WAITEDTIME = 600000;
            WAITINGBEFORETIME = 0;
        }
        else if (currentStateTutorial == TutorialState.ToLeft  )
        {
            bg.IsVisible = false;
            left.IsVisible = false;
            nextButton.IsVisible = false;
            Globals.pause = false;
        }
        else if (currentStateTutorial == TutorialState.ToRight )
        {
            bg.IsVisible = false;
            right.IsVisible = false;
            nextButton.IsVisible = false;
            Globals.pause = false;

        }
        else if (currentStateTutorial == TutorialState.ToStop)
        {
            bg.IsVisible = false;
            stop.IsVisible = false;
            nextButton.IsVisible = false;
            Globals.pause = false;
            Debug.Log("start practice all");
            forceStop = false;
            currentStateTutorial = TutorialState.PracticeAll;
            // The final practice: two blocks of 6 trials, 2 of them stop trials.
            stopInjection = new StopTaskInjection();
            stopInjection.numberofblocks = 2;
            stopInjection.numberOfStopTrials = 2;
            stopInjection.numberofTrials = 6;
            this.doInjectoin(stopInjection);
            // Restarts the count so that testTrials measures this practice from 1.
            trialsCount = 1;
        }
        else if (currentStateTutorial == TutorialState.PracticeAll)
        {
            // After the closing panel, Next leaves the tutorial for the menu through the Loading
            // scene.
            Globals.pause = false;
            Globals.loadMenu = true;
            Application.LoadLevel("Loading");
        }
    }
}
