/*
 * Runs a timed n-back test as a state machine stepped by Update: idle, a pre-trial wait, an
 * optional fixation cross, a symbol with a response window, then a short delay before the next
 * trial or the end. Each state sets its deadline on the shared stopwatch when enterState is true.
 * The checks are sequential if blocks, so a state whose deadline has already passed hands over in
 * the same frame. Touch input in Update and a background gamepad thread both end in leftPressed or
 * rightPressed, which score the answer against a queue of recent symbols.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime;
using System.Collections;
using System.Threading;
using XInputDotNetPure;

public class BasicNBack : MonoBehaviour {
	public delegate void GameEvent();
	private AudioSource correctAudio;
	private AudioSource wrongAudio;
	/// <summary>
	/// Trial limit; -1 means unlimited, which Start sets in stand-alone mode and afterAfter checks
	/// before ending.
	/// </summary>
	[NonSerialized]
	public int numberofTrials = 30;
	[NonSerialized]
	public int trialsCount;

	[NonSerialized]
	public int nBack = 2;
	/// <summary>
	/// Count of unforced trials after which ShowNext forces an n-back match; Start sets it to the
	/// clamped choice count, raised to nBack when not larger.
	/// </summary>
	[NonSerialized]
	public int forceN = 3;
	
	public Transform colourIcons;
	public Transform colours;
	public Transform icons;
	public Transform numbers;
	public Transform spacial;

	public GameObject[] choices;
	 

	/// <summary>
	/// Unforced trials since the last match; ShowNext resets it on a forced or chance match.
	/// </summary>
	[NonSerialized]
	public int nCount;

	[NonSerialized]
	public int nbacktype;
	
	/// <summary>
	/// True on the first Update after a state change, so that state runs its one-time setup and
	/// sets timePassed.
	/// </summary>
	protected bool enterState = true;

	protected float WAITINGBEFORETIME = 1000.0f;
	protected float WAITEDTIME = 1500.0f;
	protected float DELAY = 500f;

	private Vector2 offset = new Vector2(0, -50);


	public event GameEvent TestEnd;
	public event GameEvent DoneTesting;
	public event GameEvent VeryDone;
	public event GameEvent ShowSymbol;
	public event GameEvent StartTesting;
	
	protected bool endOfFrame = false;

	protected float timePassed = 1000.0f;
	protected bool waitingForTouch = false;
	protected bool waitingForInput = false;

	protected enum ProjectState {
		WAITINGBEFORE, FOCUSSHOW, SYMBOLSHOW, DONOTHING, AFTER
	}
	protected ProjectState currentState = ProjectState.DONOTHING;

	protected bool cancelFlag = false;
	protected String detailedOut = String.Empty;


	protected bool prepush = false;
	protected float FOCUSSHOWTIME;

	protected Thread _t1;

	protected int last = -1;
	protected List<int> choicesList = new List<int>();

	protected float waitTime = 0;


	public GameObject fixate;

	public Color goodColor;
	public Color badColor;

	protected long time1 = 0;
	protected long time2 = 0;
	protected long time3 = 0;

	protected string _label;

	/// <summary>
	/// Holds the last nBack+1 shown indices, oldest first, seeded with -1; after ShowNext shifts
	/// it, element 0 is the symbol from nBack trials back, or -1 if there is none yet.
	/// </summary>
	protected ArrayList choicesQueue;
	protected int numberOfChoices;
	protected string currentTag;
	public bool testKeyboard = true;


	public int nbackval = -1;
	public int numchoicesval = -1;
	private bool firstTest = true;

	protected bool gamePlayTracking;

	/// <summary>
	/// A type of -1 picks a random type 0 to 4, because Random.Range excludes its int upper bound.
	/// </summary>
	protected void doInjectoin(nBackInjection inject) {
		numberofTrials = inject.numberofTrials;
		nBack = inject.nBack;
		nbacktype = inject.nbacktype;
		if (nbacktype == -1) {
			nbacktype = UnityEngine.Random.Range (0, 5);
		}
		WAITINGBEFORETIME = inject.timeBeforeFixation;
		WAITEDTIME = inject.showSymbolDurection;
		FOCUSSHOWTIME = inject.fixationDurection;
		numberOfChoices = inject.numberOfChoices;
	}

	/// <summary>
	/// Starts the shared stopwatch before Start, so every timestamp in the event log counts from
	/// here.
	/// </summary>
	void Awake() {
		ApplicationModel.nback = this;
		overallStopWatch = new Stopwatch ();
		overallStopWatch.Start ();
	}

	/// <summary>
	/// Clones the chosen prefab under this object, scaled to 0.8 and placed slightly below centre,
	/// and takes its filled choice array as the symbol set.
	/// </summary>
	private void createChoices(Transform choice) {
		Transform nchoice = (Transform)Instantiate(choice);
		NbackChoices backComponent = nchoice.GetComponent<NbackChoices>();
		backComponent.gameObject.transform.parent = this.gameObject.transform;
		nchoice.localScale = new Vector3(0.8F, 0.8F, 1.0F);
		nchoice.localPosition = new Vector3(0, -.2F, 0); 
		backComponent.fillChildren ();
		choices = backComponent.choices;
	}

	protected void Start () {
		doInjectoin (Globals.nbackInjection);
		// Any type other than 1 to 4, including 0, uses the colour-icon set.
		if (nbacktype == 0) {
			createChoices(colourIcons);
		} else if (nbacktype == 1) {
			createChoices(colours);
		}  else if (nbacktype == 2) {
			createChoices(icons);
		}  else if (nbacktype == 3) {
			createChoices(numbers);
		}   else if (nbacktype == 4) {
			createChoices(spacial);
		} else {
			createChoices(colourIcons);
		}


		// Stand-alone mode replaces nBack and the choice count with the inspector values and
		// removes the trial limit; this runs before the clamp below, so those values are clamped
		// too.
		if (Globals.standAlone) {
			nBack = nbackval;
			numberOfChoices = numchoicesval;
			numberofTrials = -1;

		}
		if (numberOfChoices > choices.Length) {
			numberOfChoices = choices.Length;
		}
		forceN = numberOfChoices;

		ApplicationModel.data.newList ();
		testKeyboard = Globals.testKeyboard;
	
		
		// Example: 3 choices with nBack 2 keeps forceN at 3; 2 choices with nBack 3 raises it to
		// 3.
		if(forceN <=nBack){
			forceN = nBack;
		}



		// Component order matters: the first AudioSource plays for correct answers, the second for
		// wrong ones.
		AudioSource[] tempAudio = GetComponents<AudioSource>();
		correctAudio = tempAudio[0];
		wrongAudio = tempAudio[1];

		// Example: nBack 2 gives [-1,-1,-1], so the first two trials have no n-back partner.
		choicesQueue = new ArrayList();
	    	for (int i=0; i < nBack+1; i++) {
			choicesQueue.Add (-1);
		}

		for(int i = 0; i < 8; i++){
			choices[i].renderer.enabled = false;
		}

		fixate.renderer.enabled = false;
		Globals.nbacktype = nbacktype;
		_t1 = new Thread(seperateThread);
		_t1.IsBackground = true;
		_t1.Start();
		StartCoroutine(WatchForEndOfFrame());


	}
	public void wait ()

	{
		currentState = ProjectState.DONOTHING;
	}


	private bool playerIndexSet = false;
	private PlayerIndex playerIndex;
	private GamePadState prevState;
	private GamePadState state;

	void Update() {
		if (Globals.pause) {
						return;
				}
		// While idle in gamepad mode, searches pads 0 to 3 when none is chosen or the last one
		// disconnected; the loop does not stop early, so the highest connected index wins.
		if (currentState == ProjectState.DONOTHING) {
						if (testKeyboard) {
						} else {
								if (!playerIndexSet || !prevState.IsConnected) {
										for (int i=0; i < 4; ++i) {
												PlayerIndex testPlayerIndex = (PlayerIndex)i;
												if (GamePad.GetState (testPlayerIndex).IsConnected) {
														playerIndex = testPlayerIndex;
														playerIndexSet = true;
												}
										}
								}

								prevState = GamePad.GetState (playerIndex);
						}
						return;
				}

		if (currentState == ProjectState.WAITINGBEFORE) {
			if(enterState){
				enterState = false;
				// This state opens each trial's ACTIVATE event, whose time later serves as the
				// zero point for the TTime of the trial's other events.
				timePassed = overallStopWatch.ElapsedMilliseconds + WAITINGBEFORETIME;
				waitingEvent = new StopTaskEvent (trialsCount);
				waitingEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.ACTIVATE;
				waitingEvent.regtime = 0;
				waitingEvent.regduration = WAITINGBEFORETIME;
				waitingEvent.expectedTime = 0;
				waitingEvent.time = overallStopWatch.ElapsedMilliseconds;
				waitingEvent.TTime = 0;
			}
			if(timePassed <= overallStopWatch.ElapsedMilliseconds){
				enterState = true;

				
				currentState = ProjectState.FOCUSSHOW;
				// Stored as now minus start. Example: started at 4000 and ended at 5000 gives
				// 1000.
				waitingEvent.duration = overallStopWatch.ElapsedMilliseconds - waitingEvent.time;
				ApplicationModel.data.addEvent(waitingEvent);
			}
		} 

		if (currentState == ProjectState.FOCUSSHOW) {
			
			if(enterState){

				// StartTesting fires only once, on the first fixation of the session.
				if(firstTest){
					firstTest = false;
					if(StartTesting != null){
						StartTesting();
					}
				}


				fixate.renderer.enabled = true;
				enterState = false;
				timePassed = overallStopWatch.ElapsedMilliseconds + FOCUSSHOWTIME;
				// With zero fixation time no focus event is made and the deadline is already due,
				// so the same Update moves on to the symbol.
				if(FOCUSSHOWTIME > 0){
					focusEvent = new StopTaskEvent (trialsCount);
					focusEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.FIXATE;
					focusEvent.regtime = WAITINGBEFORETIME;
					focusEvent.regduration = FOCUSSHOWTIME;
					focusEvent.expectedTime = timePassed;
					focusEvent.time = overallStopWatch.ElapsedMilliseconds;
					focusEvent.TTime = focusEvent.time - waitingEvent.time;

					// Asks WatchForEndOfFrame to stamp rendertime after this frame is drawn.
					endOfFrame = true;
				}
				
			}
			   
			if(timePassed <= overallStopWatch.ElapsedMilliseconds){
				enterState = true;

				currentState = ProjectState.SYMBOLSHOW;
				fixate.renderer.enabled = false;
				if(FOCUSSHOWTIME > 0){
					focusEvent.duration = overallStopWatch.ElapsedMilliseconds - focusEvent.time;
					ApplicationModel.data.addEvent(focusEvent);
				}
			}
		}
		

		if (currentState == ProjectState.SYMBOLSHOW) {
			if(enterState){
				
				timePassed = overallStopWatch.ElapsedMilliseconds + WAITEDTIME;
				waitingForTouch = true;
				waitingForInput = true;
				enterState = false;
				symbolEvent = new StopTaskEvent (trialsCount);
				symbolEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.SYMBOL;
				symbolEvent.regtime = FOCUSSHOWTIME;
				symbolEvent.regduration = WAITEDTIME;
				symbolEvent.time = overallStopWatch.ElapsedMilliseconds;
				symbolEvent.TTime = symbolEvent.time - waitingEvent.time;

				// The symbol event is added before ShowNext runs; ShowNext then writes the shown
				// index into its special field.
				ApplicationModel.data.addEvent (symbolEvent);

				ShowNext ();

				// End of the response window, used both for scoring and by the gamepad thread.
				waitTime = overallStopWatch.ElapsedMilliseconds + WAITEDTIME;
				endOfFrame = true;
			}
			    
			    if(waitingForTouch){
			       // A timeout counts as a miss unless Globals.oneHitEnd is set, in which case the
			       // window stays open until a press.
			       if(timePassed <= overallStopWatch.ElapsedMilliseconds && !Globals.oneHitEnd){
							waited();
			       }

			       if(waitingForTouch && Input.touchCount >0){
			       	Touch touch = Input.GetTouch(0);
			       	if(touch.phase == TouchPhase.Began){
			       		time1 = overallStopWatch.ElapsedMilliseconds;
				       	// The screen is split at the integer half width; a touch exactly on the
				       	// midline is ignored and the window stays open.
				       	if(touch.position.x < Screen.width/2){
								leftPressed();
				       	} else if (touch.position.x > Screen.width/2){
								rightPressed();
				       	}
		       	 	}
			       }
					
			    }
			    
		}

		// After each response or timeout, waits DELAY ms with the symbol still shown, then
		// afterAfter decides what follows.
		if (currentState == ProjectState.AFTER) {
		    if(enterState){
		    	enterState = false;
		    	timePassed = overallStopWatch.ElapsedMilliseconds + DELAY;
		    }
		    
		    if(timePassed <= overallStopWatch.ElapsedMilliseconds){
					afterAfter();
		    }
		}
		
	}

	/**
	* Our player was too slow at responding.
	**/
	protected void waited(){
		// Records a failure with repeat false and raw stopwatch ms as its time, then moves to
		// AFTER through afterPress.
		waitingForInput = false;
		wrongAudio.Play();

		addData (new NBackData (trialsCount, false, overallStopWatch.ElapsedMilliseconds, false, currentTag));

		if(!Globals.isAssessment){
			ScoreFlash.Instance.PushWorld(transform.position, offset, "TOO SLOW", badColor);
		}
		afterPress ();
	}

	/// <summary>
	/// Loops until quitTesting sets cancelFlag; in keyboard mode it loops without polling.
	/// </summary>
	protected void seperateThread(){
		while(!cancelFlag){
				if(!testKeyboard)
			testGamepad();
		}
	}

	protected Stopwatch overallStopWatch;

	protected void testGamepad(){
		if(waitingForInput){
			// time1 takes the previous poll's timestamp before time2 is updated, so a press seen
			// now is stamped with that earlier time.
			time1 = time2;
			time2 = overallStopWatch.ElapsedMilliseconds;
			
			
			
			
			// Past waitTime the pad is ignored and the main thread handles the timeout.
			if(overallStopWatch.ElapsedMilliseconds >= waitTime){
				
			} else {



					state = GamePad.GetState(playerIndex);
					
					
					// The left shoulder wins when both are held.
					if (state.Buttons.LeftShoulder == ButtonState.Pressed) {
						leftPressed();
			
			
					} else if (state.Buttons.RightShoulder == ButtonState.Pressed) {
						rightPressed();
			
					} 
			       
			}
			
		} else {
			prepush = true;
		}
	}

	/// <summary>
	/// Right means no match: correct when the n-back slot is empty (-1) or differs from the shown
	/// symbol, wrong when they are equal. Time is the share of the window left, e.g. WAITEDTIME
	/// 1500 and a press 500 ms after display gives (1500-500)/1500 ≈ 0.67.
	/// </summary>
	private void rightPressed() {
	


		waitingForInput = false;
		detailedLog ("z PRESSED " + overallStopWatch.ElapsedMilliseconds + "\n");
		responseEventHappen ();
		
		if((int)(choicesQueue [0]) == -1) {
		    correctAudio.Play();
			responseEvent.special = "1";
			addData (new NBackData (trialsCount, true, (waitTime-overallStopWatch.ElapsedMilliseconds)/(WAITEDTIME), false, currentTag));
		} else if ((int)(choicesQueue [0]) == last) {
		    wrongAudio.Play();
			responseEvent.special = "0";
			addData (new NBackData (trialsCount, false, (waitTime-overallStopWatch.ElapsedMilliseconds)/(WAITEDTIME), false, currentTag));
		} else {
		    correctAudio.Play();
			responseEvent.special = "1";
			addData (new NBackData (trialsCount, true, (waitTime-overallStopWatch.ElapsedMilliseconds)/(WAITEDTIME), false, currentTag));
		}
		afterPress ();
	}

	/// <summary>
	/// Left means match, scored the opposite way to rightPressed and recorded with repeat true.
	/// </summary>
	private void leftPressed() {

		waitingForInput = false;
		detailedLog ("x PRESSED " + overallStopWatch.ElapsedMilliseconds + "\n");
		responseEventHappen ();
		
		if((int)(choicesQueue [0]) == -1) {
		    wrongAudio.Play();
			responseEvent.special = "0";
			addData (new NBackData (trialsCount, false, (waitTime-overallStopWatch.ElapsedMilliseconds)/(WAITEDTIME), true, currentTag));
		} else if ((int)(choicesQueue [0]) == last) {
		    correctAudio.Play();
			responseEvent.special = "1";
			addData (new NBackData (trialsCount, true, (waitTime-overallStopWatch.ElapsedMilliseconds)/(WAITEDTIME), true, currentTag));
		} else {
		    wrongAudio.Play();
			responseEvent.special = "0";
			addData (new NBackData (trialsCount, false, (waitTime-overallStopWatch.ElapsedMilliseconds)/(WAITEDTIME), true, currentTag));
		}
		afterPress ();
	}

	protected StopTaskEvent waitingEvent;
	protected StopTaskEvent focusEvent;
	protected StopTaskEvent symbolEvent;
	protected StopTaskEvent responseEvent;
	protected StopTaskEvent endTestEvent;



	
	protected void responseEventHappen() {
		responseEvent = new StopTaskEvent (trialsCount);
		responseEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.RESPONSE;
		// Uses time1: the previous gamepad poll timestamp, or the frame time of a touch.
		responseEvent.time = time1;
		responseEvent.TTime = responseEvent.time - waitingEvent.time;
		ApplicationModel.data.addEvent (responseEvent);

	}
	/// <summary>
	/// Logs a HIT event only while gamePlayTracking is true; DoGemEvent does the same for GEM.
	/// </summary>
	public void DoHitEvent(){
		if (gamePlayTracking) {
	
					StopTaskEvent hitEvent = new StopTaskEvent (trialsCount);
					hitEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.HIT;
					hitEvent.time = overallStopWatch.ElapsedMilliseconds;
					ApplicationModel.data.addEvent (hitEvent);
			}
	}
	public void DoGemEvent(){
				if (gamePlayTracking) {

					StopTaskEvent hitEvent = new StopTaskEvent (trialsCount);
					hitEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.GEM;
					hitEvent.time = overallStopWatch.ElapsedMilliseconds;
					ApplicationModel.data.addEvent (hitEvent);
			}
	}
	
	protected void endEvent() {
		endTestEvent = new StopTaskEvent (trialsCount);
		endTestEvent.type = StopTaskEvent.STOPTASKEVENTTYPE.ENDTEST;
		endTestEvent.time = overallStopWatch.ElapsedMilliseconds;
		endTestEvent.TTime = endTestEvent.time - waitingEvent.time;
		
		ApplicationModel.data.addEvent (endTestEvent);
	}

	/// <summary>
	/// Starts a trial only from idle and returns false otherwise, so calls made during a trial are
	/// ignored.
	/// </summary>
	public bool doTest() { 
		if (currentState == ProjectState.DONOTHING) { 
			currentState = ProjectState.WAITINGBEFORE; 
			enterState = true; 
			return true; 
		} 
		return false; 
	}
	/// <summary>
	/// trialsCount was already incremented in afterPress, so with 30 trials the test ends after the
	/// 30th response. Otherwise the ENDTEST event is logged, the per-trial events are cleared, and
	/// fixation and symbol are hidden before the next wait.
	/// </summary>
	protected void afterAfter() {
		
		if (numberofTrials != -1 && trialsCount >= numberofTrials) {
				currentState = ProjectState.DONOTHING;
				quitTesting();
		} else {
				endEvent ();
				waitingEvent = null;
				focusEvent = null;
				symbolEvent = null;
				responseEvent = null;
				endTestEvent = null;
				enterState = true;
				currentState = ProjectState.WAITINGBEFORE;
				fixate.renderer.enabled = false;
				if (last >= 0) {
						choices [last].renderer.enabled = false;
				}
				
		}
	}


	/// <summary>
	/// Shared end of every response path: closes touch input, counts the trial, enters AFTER and
	/// raises TestEnd.
	/// </summary>
	protected void afterPress() {
		waitingForTouch = false;
		
		enterState = true;
		currentState = ProjectState.AFTER;
		trialsCount++;
		if (TestEnd != null) {
				TestEnd ();
		}
	}

	private void displayArray() {
	string list = String.Empty;
	for (int i = 0; i < choicesQueue.Count; i++) {
	list = list + choicesQueue [i] + " ";
	}
	UnityEngine.Debug.Log ("Array: " + list);
	}

	private void ShowNext() {

	// After forceN unforced trials, repeats choicesQueue[1], which becomes the n-back slot after
	// the shift below, forcing a match; with no history it falls back to random. Example: nBack 2
	// and queue [a,b,c] force b, and the queue becomes [b,c,b].
	if (forceN != -1 && nCount >= forceN) {
			nCount = 0;
			last = (int)choicesQueue [1];
			if (last == -1) {
					last = UnityEngine.Random.Range (0, numberOfChoices);
			}
			

	} else {
					nCount++; 
					last = UnityEngine.Random.Range (0, numberOfChoices);
					


	}
			choicesList.Add (last);
			symbolEvent.special = last + "";
			currentTag = choices [last].name;
			choices [last].renderer.enabled = true;   
			choicesQueue.RemoveAt (0);
			choicesQueue.Add (last);
			// A chance match also resets nCount, so forcing counts from the latest match of any
			// kind.
			if (last == (int)(choicesQueue [0])) {
					nCount = 0;
			}

			if(ShowSymbol != null){
					ShowSymbol();
	}
	}

	public void detailedLog(String input) {
	}

	public void trialLog(String input) {
	}





	public void addData(NBackData data) {
		Globals.data.addData (data);
		
	}

	protected void OnApplicationQuit() {
		quitTesting ();
		}

	/// <summary>
	/// Runs at test end and again on application quit; exported limits the export to once, and
	/// clearing DoneTesting keeps the second call from notifying again.
	/// </summary>
	public void quitTesting() {
		
			currentState = ProjectState.DONOTHING;
			if (last >= 0) {
					choices [last].renderer.enabled = false;
			}
			
			StopAllCoroutines ();
			// Lets the polling thread leave its loop.
			cancelFlag = true;
			if (!exported) {
					ApplicationModel.exportfile("NBack", ApplicationModel.data.getString());
					exported = true;
		}
			if (DoneTesting != null) {
					DoneTesting ();
		}		
			Time.timeScale = 1.0F;
			DoneTesting = null;

	}

	protected bool exported;
	public string trialsCountString {
		get { return trialsCount.ToString(); }
	}

	
	/// <summary>
	/// Remaining over total trials, e.g. 30 trials with 12 done gives "18/30".
	/// </summary>
	public string boosts {
		get { return (numberofTrials-trialsCount)+"/"+numberofTrials; }
	}



	/// <summary>
	/// Runs after each frame is rendered and stamps rendertime once per fixation or symbol, using
	/// the endOfFrame flag set by Update.
	/// </summary>
	private IEnumerator WatchForEndOfFrame() {
		while(true) {
			yield return new WaitForEndOfFrame();
			if(currentState == ProjectState.DONOTHING){}
			else if(	currentState == ProjectState.WAITINGBEFORE){}

			else if(currentState == ProjectState.FOCUSSHOW && focusEvent != null && endOfFrame){
				endOfFrame = false;

				focusEvent.rendertime = overallStopWatch.ElapsedMilliseconds;

			} else if(currentState == ProjectState.SYMBOLSHOW && symbolEvent != null && endOfFrame){
				endOfFrame= false;

				symbolEvent.rendertime = overallStopWatch.ElapsedMilliseconds;				
			}
		}
	}

	/// <summary>
	/// Raises VeryDone, then clears the global reference and the TestEnd and VeryDone handlers.
	/// </summary>
	public void finishEverything() {
		if (VeryDone != null) {
				VeryDone ();
		}
		
		ApplicationModel.nback = null;
		
		TestEnd = null;
		VeryDone = null;
	}
	
}

/// <summary>
/// One trial's result: trial number, success, timing, whether the left (match) answer was given,
/// and the shown choice's name.
/// </summary>
public class NBackData   {
	
	public int num;
	public bool success;
	public float time;
	public bool repeat;
	public String currentTag;
	public NBackData(int num, bool success, float time, bool repeat, String currentTag){
			this.num = num;
			this.success = success;
			this.time = time;
			this.repeat = repeat;
			this.currentTag = currentTag;
	}

}
