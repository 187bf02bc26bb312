/*
 * Runs a timed go/stop response test as a state machine driven each frame. Each trial waits, shows
 * a fixation cue, then shows a blue or red symbol that the player answers with left or right
 * input; preset stop trials also show a stop cue and play a sound after a delay. Update drives the
 * states and reads the keyboard, a background thread polls the gamepad, and a coroutine stamps
 * render times, all sharing plain fields such as waitingForInput and currentState. Each answer or
 * timeout logs StopData and StopTaskEvent records to ApplicationModel.data, shifts the stop delay
 * by 50 ms and sets ENDTEST, so the next Update advances the trial and block and finally exports
 * the log.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using XInputDotNetPure;
using System.Threading;

public class StopTask : MonoBehaviour
{
    /// <summary>
    /// Per-trial states in order WAITINGBEFORE, FOCUSSHOW, SYMBOLSHOW, then ENDTEST once the trial
    /// is answered or times out; Update returns early in DONOTHING.
    /// </summary>
    public enum ProjectState
    {
        WAITINGBEFORE, FOCUSSHOW, SYMBOLSHOW, DONOTHING, ENDTEST
    }
    /// <summary>
    /// Set whenever a state is entered so that state's setup block runs once on the next pass,
    /// which then clears it.
    /// </summary>
    protected bool enterState = true;
    protected ProjectState currentState;
    /// <summary>
    /// Stopwatch time in ms at which the stop cue fires; 5000000 means none is pending, and both
    /// firing and clearTest put it back.
    /// </summary>
    protected float stoptime = 5000000;
    /// <summary>
    /// Delay in ms of the stop cue after the symbol is due; it rises by 50 after a withheld
    /// response on a stop trial and falls by 50 after a press on one.
    /// </summary>
    protected int stopTimeSet = 250;
    /// <summary>
    /// Length in ms of the response window after the symbol appears; also the divisor of the
    /// response score and of the symbol's shrinking scale.
    /// </summary>
    protected float WAITEDTIME = 1500;
    protected float WAITINGBEFORETIME = 2000;
    protected float FOCUSSHOWTIME = 1000;
    public bool fadeSymbols = true;
    protected int numberofTrials = 24;
    /// <summary>
    /// trialsCount counts from 1 within the block, indexes isStopArray as trialsCount - 1 and
    /// resets to 1 at each block end; totalTrialsCount keeps counting and tags every event.
    /// </summary>
    protected int trialsCount = 1;
    protected int totalTrialsCount = 1;

    protected int numberofblocks = 4;
    protected int blocksCount = 1;

    protected int numberOfStopTasks = 6;
    protected bool randomChoice = true;

    protected bool gamePlayTracking = true;

    /// <summary>
    /// playerIndexSet becomes true once a connected pad is found; prevState is read by Update each
    /// frame and starts a new scan when it reports disconnected, while state is read on the polling
    /// thread.
    /// </summary>
    protected bool playerIndexSet;
    protected PlayerIndex playerIndex;
    protected GamePadState state;
    protected GamePadState prevState;

    public delegate void GameEvent();

    /// <summary>
    /// True only for the STOPTASK level type; when false, no STOP or NOSTOP event is built and the
    /// stop cue never fires.
    /// </summary>
    protected bool stopTask;
    /// <summary>
    /// True from fixation entry on a stop trial until nextTest; decides how answers and timeouts
    /// are scored.
    /// </summary>
    protected bool stopActive;
    /// <summary>
    /// Makes a trial a stop trial whatever isStopArray says.
    /// </summary>
    protected bool forceStop;
    protected float waitTime;
    protected float timePassed;
    /// <summary>
    /// True while the blue symbol is shown and false for red; a left press is the correct answer
    /// when true.
    /// </summary>
    protected bool wantLeft;
    protected bool waitingForTouch;
    protected Thread _t1;
    protected long testStart;
    protected Stopwatch overallStopWatch;
    /// <summary>
    /// Opened at SYMBOLSHOW entry and closed by the first answer or timeout; the polling thread and
    /// keyboardTester act only while it is true.
    /// </summary>
    protected bool waitingForInput;
    protected bool cancelFlag;
    /// <summary>
    /// Cleared at WAITINGBEFORE entry, set by any poll taken outside the response window, and
    /// passed into every StopData.
    /// </summary>
    protected bool prepush;
    public GameObject redCube;
    public GameObject blueCube;
    public GameObject focusCube;
    public GameObject stopCube;

    /// <summary>
    /// Sprite being faded or scaled: the fixation during FOCUSSHOW, the chosen symbol during
    /// SYMBOLSHOW, null between trials.
    /// </summary>
    public SpriteRenderer currentCube;

    protected bool testKeyboard;
    /// <summary>
    /// time1 is the stopwatch reading from the poll before the latest one, which sits in time2;
    /// answers and timeouts take time1 as their time, and time3 is taken in nextTest.
    /// </summary>
    protected long time1;
    protected long time2;
    protected long time3;
    /// <summary>
    /// Events of the current trial, built as states are entered and nulled by clearTest; TTime
    /// values are measured from waitingEvent.time, so waitingEvent must exist for the whole trial.
    /// </summary>
    protected StopTaskEvent waitingEvent;
    protected StopTaskEvent focusEvent;
    protected StopTaskEvent stopEvent;
    protected StopTaskEvent symbolEvent;
    protected StopTaskEvent responseEvent;
    protected StopTaskEvent endTestEvent;
    protected Color tempColor;
    public event GameEvent BlockEnd;
    public event GameEvent GameOver;
    public event GameEvent VeryDone;
    public event GameEvent ShowFixate;
    public event GameEvent ShowSymbol;
    public event GameEvent ShowStop;

    /// <summary>
    /// Trials left in the block, counting the current one, over the total: with 24 trials,
    /// trialsCount 1 gives "24/24" and trialsCount 24 gives "1/24".
    /// </summary>
    public string trials
    {
        get
        {
            return ((numberofTrials - trialsCount) + 1) + "/" + numberofTrials;
        }
    }
    /// <summary>
    /// Same countdown for blocks, e.g. blocksCount 2 of 4 gives "3/4".
    /// </summary>
    public string blocks
    {
        get
        {
            return ((numberofblocks - blocksCount) + 1) + "/" + numberofblocks;
        }
    }

    /// <summary>
    /// Runs after each rendered frame and writes the stopwatch time into rendertime of the event
    /// whose visual was just shown, using flags set by Update; each flag is cleared so a time is
    /// written once per showing.
    /// </summary>
    IEnumerator WatchForEndOfFrame()
    {
        while (true)
        {
            yield return new WaitForEndOfFrame();
            if (currentState == ProjectState.WAITINGBEFORE || currentState == ProjectState.DONOTHING)
            {

            }
            else if (currentState == ProjectState.FOCUSSHOW && focusEvent != null && endOfFrame)
            {
                endOfFrame = false;
                focusEvent.rendertime = overallStopWatch.ElapsedMilliseconds;
            }
            else if (stopEndOfFrame && stopEvent != null)
            {
                // This branch is checked before the symbol branch, so when the stop cue and the
                // symbol are both pending in one frame, the stop cue is stamped first and the
                // symbol a frame later.
                stopEndOfFrame = false;
                stopEvent.rendertime = overallStopWatch.ElapsedMilliseconds;
            }
            else if (currentState == ProjectState.SYMBOLSHOW && symbolEvent != null && endOfFrame)
            {
                endOfFrame = false;
                symbolEvent.rendertime = overallStopWatch.ElapsedMilliseconds;
            }
        }
    }
    /// <summary>
    /// Set when the fixation or symbol is shown and consumed by WatchForEndOfFrame; stopEndOfFrame
    /// does the same for the stop cue.
    /// </summary>
    protected bool endOfFrame;
    protected bool stopEndOfFrame;
    protected int counter;

    /// <summary>
    /// One entry per trial of a block, true for stop trials; built in Start and reshuffled at each
    /// block end.
    /// </summary>
    protected bool[] isStopArray;
    /// <summary>
    /// Random value from 0 to 1 drawn at each trial start while randomChoice is set; below 0.5
    /// shows blue, otherwise red.
    /// </summary>
    protected float choice;
    protected StopTaskInjection stopInjection;
    /// <summary>
    /// Copies the session settings into the fields and must run before isStopArray is sized, since
    /// it sets numberofTrials; when usePastSessionStopTime is set, the stop delay becomes 250
    /// rather than the injected value.
    /// </summary>
    protected void doInjectoin(StopTaskInjection inject)
    {
        numberofTrials = inject.numberofTrials;
        numberofblocks = inject.numberofblocks;
        numberOfStopTasks = inject.numberOfStopTrials;
        WAITINGBEFORETIME = inject.timeBeforeFixation;
        WAITEDTIME = inject.showSymbolDurection;
        FOCUSSHOWTIME = inject.fixationDurection;
        gamePlayTracking = inject.trackGameplay;
        if(inject.usePastSessionStopTime)
        {
            stopTimeSet = 250;
        }
        else{
            stopTimeSet = inject.stopTimeSet;
        }
    }
    protected void Start()
    {
        stopInjection = Globals.stopInjection;
        doInjectoin(stopInjection);

        isStopArray = new bool[numberofTrials];
        int i = 0;
        // Clamping keeps the fill loop inside the array; e.g. 6 stop trials out of 24 gives 6 true
        // and 18 false entries before shuffling.
        if (numberOfStopTasks > numberofTrials)
        {
            numberOfStopTasks = numberofTrials;
        }
        for (i = 0; i < numberOfStopTasks; i++)
        {
            isStopArray[i] = true;
        }
        for (i = numberOfStopTasks; i < numberofTrials; i++)
        {
            isStopArray[i] = false;
        }
        Shuffle(isStopArray);

        // This stopwatch is the single clock for all event times, deadlines and scores.
        overallStopWatch = new Stopwatch();
        overallStopWatch.Start();

        ApplicationModel.data.newList();
        testKeyboard = ApplicationModel.testKeyboard;
   
        if (ApplicationModel.levelType == ApplicationModel.Skills.STOPTASK)
        {
            stopTask = true;
        }
        else
        {
            stopTask = false;
        }

        // All cues start hidden, and a null currentCube means nothing fades until fixation.
        stopCube.renderer.enabled = false;
        redCube.renderer.enabled = false;
        blueCube.renderer.enabled = false;
        focusCube.renderer.enabled = false;
        currentCube = null;

        // A background thread does not keep the process alive; its loop ends when quitTesting sets
        // cancelFlag.
        _t1 = new Thread(seperateThread);
        _t1.IsBackground = true;
        _t1.Start();
        StartCoroutine(WatchForEndOfFrame());
    }
    /// <summary>
    /// Loops without pause until cancelFlag is set; while testKeyboard is true it spins without
    /// work, because keyboard input is read from Update.
    /// </summary>
    protected void seperateThread()
    {
        while (!cancelFlag)
        {
            if (!testKeyboard)
            {
                testGamepad();
            }
        }
    }

    /// <summary>
    /// Runs on the polling thread. Inside the response window, a pass past waitTime ends the trial
    /// as a timeout; otherwise the left shoulder is checked before the right, so holding both
    /// counts as left.
    /// </summary>
    protected void testGamepad()
    {
        if (waitingForInput)
        {
            // time1 takes the previous reading before time2 is refreshed, so scoring uses the poll
            // before the one that found the press or the timeout.
            time1 = time2;
            time2 = overallStopWatch.ElapsedMilliseconds;
            if (overallStopWatch.ElapsedMilliseconds >= waitTime)
            {
                waited();
            }
            else
            {
                state = GamePad.GetState(playerIndex);
                if (state.Buttons.LeftShoulder == ButtonState.Pressed)
                {
                    leftPressed();
                }
                else if (state.Buttons.RightShoulder == ButtonState.Pressed)
                {
                    rightPressed();
                }
            }
        }
        else
        {
            prepush = true;
        }
    }

    /// <summary>
    /// Same logic as testGamepad, called once per frame from Update; GetKeyDown and GetButtonDown
    /// are true only in the frame of the press, so a key already held does not answer.
    /// </summary>
    protected void keyboardTester()
    {
        if (waitingForInput)
        {
            time1 = time2;
            time2 = overallStopWatch.ElapsedMilliseconds;
            if (overallStopWatch.ElapsedMilliseconds >= waitTime)
            {
                waited();
            }
            else if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown("z") || Input.GetButtonDown("ShoulderLeft"))
            {
                leftPressed();
            }
            else if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown("x") || Input.GetButtonDown("ShoulderRight"))
            {
                rightPressed();
            }
        }
        else
        {
            prepush = true;
        }
    }

    /// <summary>
    /// Timeout: the record gets false on a go trial and true on a stop trial. On a stop trial
    /// stopTimeSet also grows by 50 ms, e.g. 250 to 300, so the next stop cue comes later. The time
    /// passed is time1 minus testStart.
    /// </summary>
    protected void waited()
    {
        waitingForInput = false;
        if (!stopActive)
        {
            addData(new StopData(trialsCount, prepush, false, time1 - testStart, stopActive));
        }
        else
        {
            addData(new StopData(trialsCount, prepush, true, time1 - testStart, stopActive));
            stopTimeSet += 50;
        }
        finishTest();
    }

    /// <summary>
    /// waitingForInput is cleared first so later polls skip this trial. A go trial is correct when
    /// wantLeft is set; a press on a stop trial counts false and lowers stopTimeSet by 50, e.g. 300
    /// to 250. The score is the share of the window left: a press 400 ms into a 1000 ms window
    /// gives 0.6.
    /// </summary>
    protected virtual void leftPressed()
    {
        waitingForInput = false;
        responseEventHappen();
        if (!stopActive)
        {
            if (wantLeft)
            {
                responseEvent.special = "1";
                addData(new StopData(trialsCount, prepush, true, ((waitTime - overallStopWatch.ElapsedMilliseconds) / WAITEDTIME), stopActive));
            }
            else
            {
                responseEvent.special = "0";
                addData(new StopData(trialsCount, prepush, false, ((waitTime - overallStopWatch.ElapsedMilliseconds) / WAITEDTIME), stopActive));
            }
        }
        else
        {
            addData(new StopData(trialsCount, prepush, false, ((waitTime - overallStopWatch.ElapsedMilliseconds) / WAITEDTIME), stopActive));
            stopTimeSet -= 50;
        }
        finishTest();
    }

    /// <summary>
    /// Mirror of leftPressed; a right press is correct when wantLeft is false.
    /// </summary>
    protected virtual void rightPressed()
    {
        waitingForInput = false;
        responseEventHappen();
        if (!stopActive)
        {
            if (!wantLeft)
            {
                responseEvent.special = "1";
                addData(new StopData(trialsCount, prepush, true, ((waitTime - overallStopWatch.ElapsedMilliseconds) / WAITEDTIME),stopActive));
            }
            else
            {
                responseEvent.special = "0";
                addData(new StopData(trialsCount, prepush, false, ((waitTime - overallStopWatch.ElapsedMilliseconds) / WAITEDTIME), stopActive));
            }
        }
        else
        {
            addData(new StopData(trialsCount, prepush, false, ((waitTime - overallStopWatch.ElapsedMilliseconds) / WAITEDTIME), stopActive));
            stopTimeSet -= 50;
        }
        finishTest();
    }

    /// <summary>
    /// Logs the RESPONSE event at time1, with TTime measured from the trial's ACTIVATE event; the
    /// caller sets special on the same object afterwards.
    /// </summary>
    protected void responseEventHappen()
    {
        responseEvent = new StopTaskEvent(totalTrialsCount);
        responseEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.RESPONSE;
        responseEvent.time = time1;
        responseEvent.TTime = responseEvent.time - waitingEvent.time;
        ApplicationModel.data.addEvent(responseEvent);
    }

    /// <summary>
    /// Only marks the trial done, possibly from the polling thread; the next Update on the main
    /// thread then calls nextTest.
    /// </summary>
    protected void finishTest()
    {
        currentState = ProjectState.ENDTEST;
        enterState = true;
    }

    //called when the test needs to progress to the next stage
    protected virtual void nextTest()
    {
        // uncertainty is the gap from the answer's time1 to this step. symbolEvent is set here
        // because ENDTEST is only reached after SYMBOLSHOW entry opened the window. endEvent must
        // run before clearTest nulls waitingEvent, and the counters rise before testTrials checks
        // for a block end.
        time3 = overallStopWatch.ElapsedMilliseconds;
        if (responseEvent != null)
        {
            responseEvent.uncertainty = time3 - time1;
        }
        symbolEvent.duration = overallStopWatch.ElapsedMilliseconds - symbolEvent.time;
        endEvent();
        currentState = ProjectState.WAITINGBEFORE;
        enterState = true;
        stopActive = false;

        trialsCount++;
        totalTrialsCount++;
        testTrials();
        responseEvent = null;
        clearTest();
    }

    /// <summary>
    /// Gameplay events are logged only while gamePlayTracking is set, tagged with the current
    /// totalTrialsCount and timed by the stopwatch; the three methods below work the same way.
    /// </summary>
    public void DoJumpEvent()
    {
        if (gamePlayTracking)
        {
            StopTaskEvent tempEvent = new StopTaskEvent(totalTrialsCount);
            tempEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.JUMP;
            tempEvent.time = overallStopWatch.ElapsedMilliseconds;
            ApplicationModel.data.addEvent(tempEvent);
        }
    }
    public void DoHitEvent()
    {
        if (gamePlayTracking )
        {
            StopTaskEvent tempEvent = new StopTaskEvent(totalTrialsCount);
            tempEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.HIT;
            tempEvent.time = overallStopWatch.ElapsedMilliseconds;
            ApplicationModel.data.addEvent(tempEvent);
        }
    }
    public void DoDoubleJump()
    {
        if (gamePlayTracking)
        {
            StopTaskEvent tempEvent = new StopTaskEvent(totalTrialsCount);
            tempEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.DOUBLEJUMP;
            tempEvent.time = overallStopWatch.ElapsedMilliseconds;
            ApplicationModel.data.addEvent(tempEvent);
        }
    }
    public void DoGemEvent()
    {
        if (gamePlayTracking )
        {
            StopTaskEvent tempEvent = new StopTaskEvent(totalTrialsCount);
            tempEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.GEM;
            tempEvent.time = overallStopWatch.ElapsedMilliseconds;
            ApplicationModel.data.addEvent(tempEvent);
        }
    }

    /// <summary>
    /// TTime here is the whole trial length measured from the ACTIVATE event.
    /// </summary>
    protected void endEvent()
    {
        endTestEvent = new StopTaskEvent(totalTrialsCount);
        endTestEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.ENDTEST;
        endTestEvent.time = overallStopWatch.ElapsedMilliseconds;
        endTestEvent.TTime = endTestEvent.time - waitingEvent.time;
        ApplicationModel.data.addEvent(endTestEvent);
    }

    /// <summary>
    /// Resets the trial for the next one: events nulled, stoptime back to its sentinel, timeScale 1
    /// unless paused, all cues hidden.
    /// </summary>
    protected void clearTest()
    {
        waitingEvent = null;
        focusEvent = null;
        stopEvent = null;
        symbolEvent = null;
        responseEvent = null;
        endTestEvent = null;
        stoptime = 5000000;
        if (!Globals.pause)
        {
            Time.timeScale = 1;
        }
        currentCube = null;
        stopCube.renderer.enabled = false;
        redCube.renderer.enabled = false;
        blueCube.renderer.enabled = false;
        focusCube.renderer.enabled = false;
    }

    protected int stopTimeTemp;
    /// <summary>
    /// While paused nothing runs, not even ENDTEST handling. The states are checked in sequence
    /// without returns, so a state that ends falls into the next state's setup in the same frame;
    /// e.g. when the wait ends, fixation starts that frame.
    /// </summary>
    protected void Update()
    {
        if (Globals.pause == true)
        {
            return;
        }

        counter = 0;
        if (!cancelFlag)
        {
            if (currentState == ProjectState.ENDTEST)
            {
                nextTest();
                return;
            }
            if (testKeyboard)
            {
                keyboardTester();
            }
            else
            {
                // Scans pads 0 to 3 when none has been chosen or the last reading was
                // disconnected; the loop does not break, so the last connected index wins.
                if (!playerIndexSet || !prevState.IsConnected)
                {
                    for (int i = 0; i < 4; ++i)
                    {
                        PlayerIndex testPlayerIndex = (PlayerIndex)i;
                        GamePadState testState = GamePad.GetState(testPlayerIndex);
                        if (testState.IsConnected)
                        {
                            playerIndex = testPlayerIndex;
                            playerIndexSet = true;
                        }
                    }
                }
                prevState = GamePad.GetState(playerIndex);
            }

            if (currentState == ProjectState.DONOTHING)
            {
                return;
            }
            if (currentState == ProjectState.WAITINGBEFORE)
            {
                // Trial start: draws choice, clears prepush, hides the symbols, sets the deadline
                // to now plus WAITINGBEFORETIME and opens the ACTIVATE event, whose time is the
                // reference for every later TTime.
                if (enterState)
                {
                    if (randomChoice)
                    {
                        choice = UnityEngine.Random.value;
                    }
                    prepush = false;
                    waitingForTouch = false;
                    blueCube.renderer.enabled = false;
                    redCube.renderer.enabled = false;
                    currentCube = null;
                    enterState = false;
                    timePassed = (overallStopWatch.ElapsedMilliseconds + (WAITINGBEFORETIME));
                    waitingEvent = new StopTaskEvent(totalTrialsCount);
                    waitingEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.ACTIVATE;
                    waitingEvent.regtime = 0;
                    waitingEvent.regduration = WAITINGBEFORETIME;
                    waitingEvent.expectedTime = 0;
                    waitingEvent.time = overallStopWatch.ElapsedMilliseconds;
                    waitingEvent.TTime = 0;
                }
                // When the wait is over it is logged with its real duration, and enterState lets
                // the fixation setup below run in the same pass.
                if (timePassed <= overallStopWatch.ElapsedMilliseconds)
                {
                    currentState = ProjectState.FOCUSSHOW;
                    enterState = true;
                    waitingEvent.duration = overallStopWatch.ElapsedMilliseconds - waitingEvent.time;
                    ApplicationModel.data.addEvent(waitingEvent);
                }
            }

            if (currentState == ProjectState.FOCUSSHOW)
            {
                if (enterState)
                {
                    // With FOCUSSHOWTIME at 0, no fixation is shown or logged and currentCube
                    // stays null, so nothing fades.
                    if (FOCUSSHOWTIME > 0)
                    {
                        if (ShowFixate != null)
                        {
                            ShowFixate();
                        }
                        focusCube.renderer.enabled = true;
                    }
                    if (stopTask)//if stoptask get the stoptime and select if it is an only go trial or a possible stop trial
                    {
                        // The stop delay counts from symbol onset: fixation starting at 10000 ms,
                        // with 1000 ms of fixation and stopTimeSet 250, gives 11250, which is 250
                        // ms after the symbol is due at 11000.
                        if (isStopArray[trialsCount - 1] || forceStop)
                        {
                            stoptime = overallStopWatch.ElapsedMilliseconds + stopTimeSet + FOCUSSHOWTIME;
                            stopActive = true;
                            stopEvent = new StopTaskEvent(totalTrialsCount);
                            stopEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.STOP;
                            stopEvent.regtime = stopTimeSet;
                            stopEvent.expectedTime = stoptime;
                        }
                        else
                        {
                            // On a go trial stoptime stays at its sentinel, so the stop cue block
                            // below does not fire.
                            stopEvent = new StopTaskEvent(totalTrialsCount);
                            stopEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.NOSTOP;
                            stopEvent.regtime = stopTimeSet;
                            stopEvent.expectedTime = stoptime;
                        }
                    }

                    if (FOCUSSHOWTIME > 0)
                    {
                        focusEvent = new StopTaskEvent(totalTrialsCount);
                        focusEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.FIXATE;
                        focusEvent.regtime = WAITINGBEFORETIME;
                        focusEvent.regduration = FOCUSSHOWTIME;
                        focusEvent.expectedTime = timePassed;
                        focusEvent.time = overallStopWatch.ElapsedMilliseconds;
                        focusEvent.TTime = focusEvent.time - waitingEvent.time;
                        currentCube = focusCube.GetComponent<SpriteRenderer>();
                        endOfFrame = true;
                    }
                    enterState = false;
                    timePassed = (overallStopWatch.ElapsedMilliseconds + (FOCUSSHOWTIME));
                }
                // Fixation alpha is the time left over FOCUSSHOWTIME; e.g. 250 ms into a 1000 ms
                // fixation gives 0.75.
                if (fadeSymbols && currentCube != null)
                {
                    float alpha = (timePassed - overallStopWatch.ElapsedMilliseconds) / FOCUSSHOWTIME;
                    tempColor = currentCube.color;
                    tempColor.a = alpha;
                    currentCube.color = tempColor;
                }
                // When fixation ends the cue is hidden and its alpha is put back to 1 so the
                // reused sprite starts the next trial opaque; then focusEvent is logged.
                if (timePassed <= overallStopWatch.ElapsedMilliseconds)
                {
                    focusCube.renderer.enabled = false;
                    enterState = true;
                    currentState = ProjectState.SYMBOLSHOW;
                    if (currentCube != null)
                    {
                        tempColor = currentCube.color; tempColor.a = 1; currentCube.color = tempColor;
                    }
                    if (FOCUSSHOWTIME > 0)
                    {
                        focusEvent.duration = overallStopWatch.ElapsedMilliseconds - focusEvent.time;
                        ApplicationModel.data.addEvent(focusEvent);
                    }
                }
            }
            // Checked each frame in any state and fires once the clock passes stoptime; resetting
            // stoptime to 5000000 stops a repeat, and the != test keeps the sentinel from firing
            // once the stopwatch passes 5000000 ms.
            if (stoptime <= overallStopWatch.ElapsedMilliseconds)
            {
                if (stopActive && stoptime != 5000000)
                {
                    stopEndOfFrame = true;
                    audio.Play();
                    stopCube.renderer.enabled = true;
                    stopEvent.time = overallStopWatch.ElapsedMilliseconds;
                    stopEvent.TTime = stopEvent.time - waitingEvent.time;
                    ApplicationModel.data.addEvent(stopEvent);
                    stoptime = 5000000;

                    if (ShowStop != null)
                    {
                        ShowStop();
                    }
                }
                else if (stoptime != 5000000)
                {
                    stopEvent.time = overallStopWatch.ElapsedMilliseconds;
                    stopEvent.TTime = stopEvent.time - waitingEvent.time;
                    ApplicationModel.data.addEvent(stopEvent);
                    stoptime = 5000000;
                }
            }

            if (currentState == ProjectState.SYMBOLSHOW)
            {
                // Symbol onset: logs SYMBOL, opens the answer window until now plus WAITEDTIME and
                // shows blue or red according to choice; endOfFrame asks for a render stamp.
                if (enterState && !waitingForTouch)
                {
                    symbolEvent = new StopTaskEvent(totalTrialsCount);
                    symbolEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.SYMBOL;
                    symbolEvent.regtime = FOCUSSHOWTIME;
                    symbolEvent.regduration = WAITEDTIME;
                    symbolEvent.time = overallStopWatch.ElapsedMilliseconds;
                    symbolEvent.TTime = symbolEvent.time - waitingEvent.time;
                    ApplicationModel.data.addEvent(symbolEvent);
                    endOfFrame = true;
                    waitingForInput = true;
                    enterState = false;
                    waitTime = (overallStopWatch.ElapsedMilliseconds + (WAITEDTIME));
                    if (choice < .5f)
                    {
                        showBlue();
                    }
                    else
                    {
                        showRed();
                    }
                }
                else if (fadeSymbols)
                {
                    // Later frames shrink the symbol by the time left over WAITEDTIME; e.g. 250 ms
                    // into a 1000 ms window gives a scale of 0.75.
                    float scale = (waitTime - overallStopWatch.ElapsedMilliseconds) / WAITEDTIME;
                    currentCube.transform.localScale = new Vector3(scale, scale, 0);
                }
            }
        }
    }

    public void showFocus()
    {
        focusCube.renderer.enabled = true;
    }
    /// <summary>
    /// Called by Update right after symbolEvent is created. Blue makes left the correct answer and
    /// marks special "1"; showRed below does the same with right and "0".
    /// </summary>
    public void showBlue()
    {
        blueCube.renderer.enabled = true;
        currentCube = blueCube.GetComponent<SpriteRenderer>();
        tempColor = currentCube.color; tempColor.a = 1; currentCube.color = tempColor;
        symbolEvent.special = "1";
        wantLeft = true;
        if (ShowSymbol != null)
        {
            ShowSymbol();
        }
    }
    public void showRed()
    {
        redCube.renderer.enabled = true;
        currentCube = redCube.GetComponent<SpriteRenderer>();
        tempColor = currentCube.color; tempColor.a = 1; currentCube.color = tempColor;
                symbolEvent.special = "0";
        wantLeft = false;
        if (ShowSymbol != null)
        {
            ShowSymbol();
        }
    }
    /// <summary>
    /// Runs after trialsCount has risen; numberofTrials of -1 turns off block ends. With 4 blocks,
    /// finishing the fourth block raises blocksCount to 5, which raises GameOver and quits;
    /// otherwise the stop trials are reshuffled for the next block.
    /// </summary>
    protected virtual void testTrials()
    {
        if (numberofTrials != -1 && trialsCount > numberofTrials)
        {
            trialsCount = 1;
            if (BlockEnd != null)
            {
                BlockEnd();
            }
            blocksCount++;
            if (numberofblocks < blocksCount)
            {
                if (GameOver != null)
                {
                    GameOver();
                }
                quitTesting();
            }
            Shuffle(isStopArray);
        }
    }

    /// <summary>
    /// Raises VeryDone once and then clears it, so later calls do nothing.
    /// </summary>
    public void FinalEnd()
    {
        if (VeryDone != null)
        {
            VeryDone();
            VeryDone = null;
        }
    }

    /// <summary>
    /// quitTesting can run more than once, from testTrials, destroy and quit; the exported flag
    /// keeps the file from being written twice.
    /// </summary>
    void OnDestroy()
    {
        UnityEngine.Debug.Log("destroy");
        quitTesting();
    }
    protected void OnApplicationQuit()
    {
        quitTesting();
    }

    public void addData(StopData data)
    {
        ApplicationModel.data.addData(data);
    }
    /// <summary>
    /// Stops the coroutine, ends the polling loop and Update's work through cancelFlag, restores
    /// timeScale, exports once and drops subscribers; VeryDone is kept so FinalEnd can still raise
    /// it.
    /// </summary>
    public void quitTesting()
    {
        StopAllCoroutines();
        cancelFlag = true;
        ApplicationModel.stoptask = null;
        Time.timeScale = 1;
        if (!exported)
        {
                                ApplicationModel.exportfile("StopTask", ApplicationModel.data.getString());
                                exported = true;
        }
        BlockEnd = null;
        GameOver = null;
        ShowFixate = null;
        ShowSymbol = null;
        ShowStop = null;
    }
    /// <summary>
    /// Swaps each position with a random index from 0 to n-1, since the int Range excludes its
    /// upper bound; the count of true entries stays the same.
    /// </summary>
    public void Shuffle<T>(T[] array)
    {

        int n = array.Length;
        for (int i = 0; i < n; i++)
        {

            int r = UnityEngine.Random.Range(0, n);
            T tmp = array[i];
            array[i] = array[r];
            array[r] = tmp;
        }
    }
    protected bool exported;
}
