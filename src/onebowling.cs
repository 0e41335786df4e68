/*
 * Runs one bowling game as a single component whose Update loop moves through phases: picking a
 * ball texture, aiming and setting speed, following the rolling ball, a timed sequence of crash
 * camera shots, and then scoring on the score camera. Boolean flags connect the phases. Update,
 * OnGUI and the coroutines set them, and later sections of Update consume them, often in the same
 * frame. Pin hits come in through the public static isPinNHit flags, which CalculateScore turns
 * into throwScore, pin icons and removal marks for ResetPins. Scores are written as text into the
 * scores TextMesh array at the position held by counter. Once currThrow reaches 20, the total is
 * shown and upload and restart become available. Play time accumulates every frame and is posted
 * when the application quits.
 */
using UnityEngine;
using System.Collections;
using System;

public class onebowling : MonoBehaviour {

    /* Camera Positions */
    public bool showDebugInf = true;

    /// <summary>
    /// Camera poses. The position is copied to mainCam, and rotation.x, y and z are passed to
    /// Quaternion.Euler as angles in degrees.
    /// </summary>
    public CamPos scoreCam;
    public CamPos gameCam;
    /// <summary>
    /// crashCam is applied as soon as the follow phase ends. The reset coroutine then switches to
    /// crashCam1 and crashCam2 at four-second intervals.
    /// </summary>
    public CamPos crashCam;
    public CamPos crashCam1;
    public CamPos crashCam2;
    /// <summary>
    /// Pose that Update forces on mainCam every frame while the ball is being chosen.
    /// </summary>
    public CamPos texCam;

    /* GameObjects/Transforms */
    public Camera mainCam;
    /// <summary>
    /// Kept kinematic from Start until a throw, so physics cannot move it while it is placed and
    /// aimed.
    /// </summary>
    public GameObject bowlBall;
    /// <summary>
    /// Hidden for two seconds while the strike or spare display runs.
    /// </summary>
    public GameObject scoresObj;
    public TextMesh txtPlayer;
    /// <summary>
    /// Score cells filled by text. Each frame uses three consecutive cells: first throw, second
    /// throw and frame total. The last element receives the final total.
    /// </summary>
    public TextMesh[] scores;
    /// <summary>
    /// Needs at least ten elements. Start fills index i-1 from the object tagged "pin"+i, and both
    /// reset methods restore pins from it.
    /// </summary>
    public Vector3[] pinPositions;
    public Vector3[] pinRotations;
    /// <summary>
    /// Seconds before ball selection starts.
    /// </summary>
    public int introCamWaitSec;

    /* Textures */
    public Texture2D ouya_a;
    public Texture2D ouya_o;
    public Texture2D ouya_u;
    public Texture2D ouya_y;
    public Texture2D ouya_lt;
    public Texture2D ouya_rt;
    public Texture2D ouya_lsleft;
    public Texture2D ouya_lsright;
    public Texture2D ouya_dpadl;
    public Texture2D ouya_dpadr;
    public Texture2D gradient;
    public Texture2D speedBar;
    public Texture2D slider;
    /// <summary>
    /// Indices 0 to 9 are the standing icon for each pin and index 10 is the icon for a counted
    /// pin, so at least eleven elements are needed.
    /// </summary>
    public Texture2D[] pinNumbers;

    /// <summary>
    /// Cycled by the d-pad during ball selection and indexed by selTexIndex, so it must not be
    /// empty.
    /// </summary>
    public Texture2D[] ballTexes;

    /* Styles */
    public GUIStyle defaultStyle;
    public GUIStyle sliderStyle;
    public GUIStyle sliderThumbStyle;
    public GUIStyle defaultGroup;

    public GameObject goScores;
    /// <summary>
    /// Fetched from goScores in Start. The strike and spare coroutines call it to switch displays.
    /// </summary>
    private chengeMonitorBG chenge;

    /* Booleans */
    private bool showScoreCamContinueLabel = false;
    private bool showGameUI = false;

    /// <summary>
    /// One-shot requests. The matching block in Update clears each one when it acts on it.
    /// </summary>
    private bool setCamToScoreCam = false;
    private bool setCamToCrashCam = false;
    private bool setCamToGameCam = false;

    /// <summary>
    /// Set once scoring finishes. It lets the "a" button start the next throw.
    /// </summary>
    private bool canContinue = false;
    private bool varySpeed = false;
    private bool canUnset = false;
    /// <summary>
    /// Shows the "Take a shot" hint only after a speed has been set.
    /// </summary>
    private bool canTakeShot = false;
    private bool isFollowCam = false;

    /// <summary>
    /// Public and static, so any script can raise them. CalculateScore counts a raised flag once
    /// and clears it. Being static, they also keep their values when Update reloads the level.
    /// </summary>
    public static bool isPin1Hit = false;
    public static bool isPin2Hit = false;
    public static bool isPin3Hit = false;
    public static bool isPin4Hit = false;
    public static bool isPin5Hit = false;
    public static bool isPin6Hit = false;
    public static bool isPin7Hit = false;
    public static bool isPin8Hit = false;
    public static bool isPin9Hit = false;
    public static bool isPin10Hit = false;

    /// <summary>
    /// Set by CalculateScore for each counted pin. ResetPins consumes them and returns only the
    /// marked pins.
    /// </summary>
    private bool markPin1Removal = false;
    private bool markPin2Removal = false;
    private bool markPin3Removal = false;
    private bool markPin4Removal = false;
    private bool markPin5Removal = false;
    private bool markPin6Removal = false;
    private bool markPin7Removal = false;
    private bool markPin8Removal = false;
    private bool markPin9Removal = false;
    private bool markPin10Removal = false;

    public static bool ballIsCrashed = false;

    /* Floats */
    private float speed = 10;
    /// <summary>
    /// Zero means no speed is set. A throw is accepted only when this is non-zero.
    /// </summary>
    private float snappedSpeed = 0;

    /* Strings */
    private string txtUpload = "Upload score ";
    private string setSpeed = "Set speed";
    private string continueLabel = "Back to game";
    /// <summary>
    /// Read from PlayerPrefs; GetString gives an empty string if the key was never saved.
    /// </summary>
    private string playerName = string.Empty;

    /* Integers */
    private int throws = 0;
    /// <summary>
    /// Total throws in the game. A strike adds one extra, so ten frames always reach 20 and end the
    /// game.
    /// </summary>
    private int currThrow = 0;
    /// <summary>
    /// Pins summed over the throws of the current frame. A total of 10 after two throws is treated
    /// as a spare.
    /// </summary>
    private int frameScore = 0;
    /// <summary>
    /// Pins counted for the latest throw only. It is cleared after each scoring pass.
    /// </summary>
    private int throwScore = 0;
    private int prevScore = 0;
    /// <summary>
    /// Index into scores. Trace of an open frame from 0: throw one sets it to 1 and the count goes
    /// into cell 0; throw two sets it to 2, the count goes into cell 1 and the total into cell 2,
    /// and then it moves to 3.
    /// </summary>
    private int counter = 0;
    /// <summary>
    /// Running game total, including spare bonuses. It is written into the last score cell at game
    /// end.
    /// </summary>
    private int endScore;

    /* Mixed */
    private bool speedToggle = false;
    private bool isBowling = false;
    /// <summary>
    /// True until the first throw. It keeps scoring from writing scores[counter-1] while counter
    /// could still be 0.
    /// </summary>
    private bool fromIntro = true;
    /// <summary>
    /// canReset and canUnset alternate with a one-second delay. Input.GetButton reports true every
    /// frame "y" is held, so without the delay one press would set and unset the speed repeatedly.
    /// </summary>
    private bool canReset = true;
    private bool showDirecting = false;
    /// <summary>
    /// Carried into the next frame so that its first throw can be added to the previous frame's
    /// total.
    /// </summary>
    private bool isSpare = false;
    private bool showUpload = false;
    private bool wasStrike = false;
    private bool showBallTexture = false;
    /// <summary>
    /// Set after the last throw. "a" then reloads the current level.
    /// </summary>
    private bool newGame = false;
    private int selTexIndex = 0;
    public static bool goCrashCam = false;
    /// <summary>
    /// While true, Update adds frame time to recordedSeconds.
    /// </summary>
    private bool record = true;
    private float recordedSeconds;
    /// <summary>
    /// Icons drawn in the OnGUI pin diagram. Each one switches to pinNumbers[10] when its pin is
    /// counted and goes back to standing when the frame ends.
    /// </summary>
    private Texture2D pin1, pin2, pin3, pin4, pin5, pin6, pin7, pin8, pin9, pin10;

    void Start() {
        // The ball stays kinematic so that gravity and collisions ignore it until a throw sets
        // this to false.
        bowlBall.rigidbody.isKinematic = true;

        // Ball selection starts only after introCamWaitSec seconds.
        StartCoroutine (introCamWait());

        // Runs for i = 1 to 10. Each tag "pin1" to "pin10" must exist, because
        // FindGameObjectWithTag returns null when none does, and reading .transform on null then
        // throws.
        for (int i = 1; i < 11; i++) {

            pinPositions[i-1] = GameObject.FindGameObjectWithTag("pin" + i).transform.position;
            pinRotations[i-1] = GameObject.FindGameObjectWithTag("pin" + i).transform.rotation.eulerAngles;

        }
        // All ten icons start as standing pins.
        pin1 = pinNumbers[0];
        pin2 = pinNumbers[1];
        pin3 = pinNumbers[2];
        pin4 = pinNumbers[3];
        pin5 = pinNumbers[4];
        pin6 = pinNumbers[5];
        pin7 = pinNumbers[6];
        pin8 = pinNumbers[7];
        pin9 = pinNumbers[8];
        pin10 = pinNumbers[9];

        playerName = PlayerPrefs.GetString("saveplayername");
        txtPlayer.text = playerName;
        // Needs a chengeMonitorBG component on goScores, or the strike and spare coroutines will
        // fail when they call it.
        chenge = goScores.gameObject.GetComponent<chengeMonitorBG>();

    }

    /// <summary>
    /// Builds one "+"-separated token: the literal "0", the saved player name, the text of every
    /// score cell in array order, and the local time in the current culture's default format. The
    /// token is posted as the form field "token", and the request is handed to the upload
    /// coroutine.
    /// </summary>
    void uploadToExchange(){
        
        string url = "http://exchange.scoreboard.example/ignl/bowling/uploadscore.php";
        
        WWWForm form = new WWWForm();
        
        string postToken = string.Empty;
        postToken+="0+";
        postToken += PlayerPrefs.GetString("saveplayername")+"+";
        foreach (TextMesh txt in scores) {
            postToken+=txt.text+"+";
        }
        postToken+=DateTime.Now;
        
        form.AddField("token",postToken);
        WWW www = new WWW(url,form);
        StartCoroutine(upload(www));
    }
    
    /// <summary>
    /// Resumes once the request finishes. It then reports the result through txtUpload, which OnGUI
    /// shows only when showUpload is true.
    /// </summary>
    IEnumerator upload(WWW www){
        
        yield return www;
        
        //check for response
        if (www.error == null) {
            
            byte[] data = www.bytes;
            // ASCII decoding turns any byte above 127 into '?', which is enough for the plain-text
            // "success!" check.
            string responsestring = System.Text.Encoding.ASCII.GetString(data);
            if(responsestring.Contains("success!")){

                txtUpload = "Uploaded your score to Exchange!";

            }else{

                // Any reply without "success!" is shown directly after the fixed error text.
                txtUpload = "There was error"+responsestring;
            }

        } else {
            
            txtUpload = "ERROR!";
            
        }
        
    }

    /// <summary>
    /// Converts recorded seconds to minutes, so 90 seconds becomes 1.5. It posts a "+"-separated
    /// token of the saved userId (0 if unset), two fixed words, the minutes with " MIN", and the
    /// local time.
    /// </summary>
    void uploadGameTime(){
        string url = "http://exchange.scoreboard.example/tlmtx/uploadGameTime.php";
        float playedTime = recordedSeconds/60;
        string postToken = PlayerPrefs.GetInt ("userId")+"+"+"BOWLING+"+"OUYA+"+playedTime.ToString()+" MIN+"+DateTime.Now.ToString();
        WWWForm form = new WWWForm();
        form.AddField("token",postToken);
        WWW www = new WWW(url,form);
        StartCoroutine (uploadTime (www));
    }
    
    
    /// <summary>
    /// Waits for the request to finish, then three more seconds before checking its error.
    /// </summary>
    IEnumerator uploadTime(WWW www){

        yield return www;
        yield return new WaitForSeconds(3);
        if (www.error == null)
        {
            //WWW ok!
            byte[] data = www.bytes;
            string responsestring = System.Text.Encoding.ASCII.GetString(data);
        }

    }

    /// <summary>
    /// Recording stops first, so the value posted is the time up to quitting.
    /// </summary>
    void OnApplicationQuit(){
        record = false;
        uploadGameTime ();
    }


    /// <summary>
    /// Order matters: the camera requests are handled before the input blocks, so a request raised
    /// earlier in the frame takes effect in that same frame.
    /// </summary>
    void Update () {
	
        if (record) {
            // Adds real frame time. After one second at any frame rate, recordedSeconds has grown
            // by about 1.
            recordedSeconds+=1*Time.deltaTime;
        }
        // GetButton is true while "a" is held. Holding it after the last throw reloads the scene
        // at once.
        if (newGame && Input.GetButton("a")) { 
            Application.LoadLevel (Application.loadedLevel); }

        // While choosing, the camera is pinned to texCam and the ball spins at 15 degrees per
        // second about its y axis.
        if (showBallTexture == true) {
            mainCam.transform.position = texCam.position;
            mainCam.transform.rotation = Quaternion.Euler(texCam.rotation.x, texCam.rotation.y, texCam.rotation.z);
            bowlBall.transform.Rotate(0,15*Time.deltaTime,0);

        }

        // "o" confirms the ball. It does not also throw in the same frame, because the game-camera
        // block below sets snappedSpeed to 0 before the throw check reads it.
        if (showBallTexture == true) {
            if (Input.GetButton("o")) {
                showBallTexture = false;
                setCamToGameCam = true;
            }

        }

        if (showBallTexture == true) {
            // Moves left and wraps around. With three textures, index 0 goes to 2.
            if (Input.GetButtonDown("dpadl")) {
                if (selTexIndex > 0) {
                    selTexIndex--;
                } else {
                    selTexIndex = ballTexes.Length - 1;
                }

                bowlBall.gameObject.renderer.material.mainTexture = ballTexes[selTexIndex];
            }
            
        }

        if (showBallTexture == true) {
            // Moves right and wraps around. With three textures, index 2 goes to 0.
            if (Input.GetButtonDown("dpadr")) {
                if (selTexIndex < ballTexes.Length-1) {
                    selTexIndex++;
                } else {
                    selTexIndex = 0;
                }
                bowlBall.gameObject.renderer.material.mainTexture = ballTexes[selTexIndex];
            }
            
        }

        if (showUpload == true) {
            // GetButtonDown fires once per press, so each press makes at most one upload attempt.
            if (Input.GetButtonDown("u")) {
                if (PlayerPrefs.GetInt("isLoggedIn") == 1) {
                    uploadToExchange();

                } else {
                    txtUpload = "Please login to upload your score";
                }

            }
        }
        
        // A one-shot switch to the crash view. The reset coroutine later raises setCamToScoreCam,
        // about twelve seconds on.
        if (setCamToCrashCam == true) {

            setCamToCrashCam = false;
            mainCam.transform.position = crashCam.position;
            mainCam.transform.rotation = Quaternion.Euler(crashCam.rotation.x, crashCam.rotation.y, crashCam.rotation.z);

            StartCoroutine (reset ());

        }

        // Runs in the frame after reset() finishes. It folds the newly counted pins into the frame
        // and game totals before deciding between spare, open frame, strike or first throw.
        if (setCamToScoreCam == true) {

            CalculateScore();
            frameScore+=throwScore;
            endScore+=throwScore;
            prevScore = throwScore;


            // The second throw of a frame ends it in either branch. Both reset all pins, restore
            // the icons and go back to the score camera.
            if(throws == 2) { 

                // A spare needs both throws to total 10, for example 7 and then 3.
                if (frameScore == 10) {

                    isSpare = true;
                    StartCoroutine (spareToNormal ());

                    if (fromIntro == false) {

                        // Cell counter-1 is this frame's second-throw cell. It is marked "/" in
                        // place of the count.
                        scores[counter-1].text = "/";
                       
                    }
                    throws = 0;
                    // Cell counter is the frame-total cell. Moving counter past it points at the
                    // next frame's first-throw cell.
                    scores[counter].text = frameScore.ToString();
                    counter++;
                    throwScore = 0;

                    pin1 = pinNumbers[0];
                    pin2 = pinNumbers[1];
                    pin3 = pinNumbers[2];
                    pin4 = pinNumbers[3];
                    pin5 = pinNumbers[4];
                    pin6 = pinNumbers[5];
                    pin7 = pinNumbers[6];
                    pin8 = pinNumbers[7];
                    pin9 = pinNumbers[8];
                    pin10 = pinNumbers[9];
                    ResetPinsFrame ();

                    frameScore = 0;

                    setCamToScoreCam = false;
                    mainCam.transform.position = scoreCam.position;
                    mainCam.transform.rotation = Quaternion.Euler(scoreCam.rotation.x, scoreCam.rotation.y, scoreCam.rotation.z);

                    canContinue = true;
                    showScoreCamContinueLabel = true;
                    varySpeed = false;
                    isBowling = false;
                    showGameUI = false;
                    
                } else {

                    if (fromIntro == false) {
                        
                        // Open frame: the second-throw cell gets the pins from this throw alone,
                        // and the total cell gets both throws.
                        scores[counter-1].text = throwScore.ToString();
                    }

                    throws = 0;
                    scores[counter].text = frameScore.ToString();
                    counter++;
                    throwScore = 0;

                    pin1 = pinNumbers[0];
                    pin2 = pinNumbers[1];
                    pin3 = pinNumbers[2];
                    pin4 = pinNumbers[3];
                    pin5 = pinNumbers[4];
                    pin6 = pinNumbers[5];
                    pin7 = pinNumbers[6];
                    pin8 = pinNumbers[7];
                    pin9 = pinNumbers[8];
                    pin10 = pinNumbers[9];
                    ResetPinsFrame ();

                    frameScore = 0;

                    setCamToScoreCam = false;
                    mainCam.transform.position = scoreCam.position;
                    mainCam.transform.rotation = Quaternion.Euler(scoreCam.rotation.x, scoreCam.rotation.y, scoreCam.rotation.z);
                    
                    canContinue = true;
                    showScoreCamContinueLabel = true;
                    varySpeed = false;
                    isBowling = false;
                    showGameUI = false;

                }
                   

            } else {

                // First throw after a spare. Cell counter-2 holds the previous frame's total. For
                // example, after a first frame of 7 and 3, counter is 4 here, so cell 2 goes from
                // "10" to "15" on a throw of 5.
                if (isSpare == true) {

                    isSpare = false;

                    // Convert.ToInt32 throws FormatException if that cell holds anything but
                    // digits. It depends on the total cell having been written as a number.
                    int tempScore = Convert.ToInt32(scores[counter-2].text);
                    tempScore+=throwScore;

                    scores[counter-2].text = tempScore.ToString();

                    endScore+=throwScore;

                }

                // A strike on the first throw ends the frame at once. Trace with counter 1: cell 0
                // becomes "X", cell 2 becomes "10", counter moves to 3, and currThrow gets one
                // extra so the frame counts as two throws.
                if (throwScore == 10) {

                    wasStrike = true;
                    StartCoroutine (strikeToNormal ());

                    if (fromIntro == false) {
                        scores[counter-1].text = "X";
                        scores[counter+1].text = throwScore.ToString();
                    }
                    throws = 0;
                    counter += 2;
                    currThrow++;

                    throwScore = 0;

                    pin1 = pinNumbers[0];
                    pin2 = pinNumbers[1];
                    pin3 = pinNumbers[2];
                    pin4 = pinNumbers[3];
                    pin5 = pinNumbers[4];
                    pin6 = pinNumbers[5];
                    pin7 = pinNumbers[6];
                    pin8 = pinNumbers[7];
                    pin9 = pinNumbers[8];
                    pin10 = pinNumbers[9];
                    ResetPinsFrame ();

                    frameScore = 0;

                    setCamToScoreCam = false;
                    mainCam.transform.position = scoreCam.position;
                    mainCam.transform.rotation = Quaternion.Euler(scoreCam.rotation.x, scoreCam.rotation.y, scoreCam.rotation.z);
                    
                    canContinue = true;
                    showScoreCamContinueLabel = true;
                    varySpeed = false;
                    isBowling = false;
                    showGameUI = false;


                } else {
                    // After a non-strike first throw, the frame stays open. frameScore keeps this
                    // throw's pins, and ResetPins moves only the pins counted so far back to their
                    // stored poses.
                    if (fromIntro == false) {

                        scores[counter-1].text = throwScore.ToString();
                    }
                    wasStrike = false;
                    throwScore = 0;

                    setCamToScoreCam = false;
                    mainCam.transform.position = scoreCam.position;
                    mainCam.transform.rotation = Quaternion.Euler(scoreCam.rotation.x, scoreCam.rotation.y, scoreCam.rotation.z);
                    
                    canContinue = true;
                    showScoreCamContinueLabel = true;
                    varySpeed = false;
                    isBowling = false;
                    showGameUI = false;

                    ResetPins ();

                }

            }

            // Twenty throws end the game, for example ten open frames or ten strikes. The continue
            // label then changes to "Play again", and "a" triggers the reload above.
            if (currThrow == 20) {
                continueLabel = "Play again ";
                scores[scores.Length-1].text = endScore.ToString();
                showUpload = true;
                newGame = true;
            }
             
        }

        // Starts a fresh aiming phase. Speed goes back to oscillating with no snapped value, the
        // "y" toggle is re-armed, and the static bowlball fields are reset for the next roll.
        if (setCamToGameCam == true) {
            setCamToGameCam = false;
            mainCam.transform.position = gameCam.position;
            mainCam.transform.rotation = Quaternion.Euler(gameCam.rotation.x, gameCam.rotation.y, gameCam.rotation.z);
            
            showGameUI = true;
            varySpeed = true;
            isBowling = true;
            snappedSpeed = 0;
            canReset = true;
            canUnset = false;
            setSpeed = "Set speed";
            canTakeShot = false;
            goCrashCam = false;
            bowlball.isBowling = false;
            bowlball.reset = true;
        }

        // This is ignored during aiming, so "a" cannot restart the aiming phase mid-throw.
        if (canContinue == true && Input.GetButton("a")) {

            if (isBowling == false) {
                showScoreCamContinueLabel = false;
                setCamToGameCam = true;
                canContinue = false;
            }
        }


        if (isBowling == true) {
            // A throw needs a speed set with "y". It frees the ball for physics, starts the follow
            // camera and advances throws, currThrow and counter together.
            if (Input.GetButton("o")) { //Throw
                if (snappedSpeed != 0) {
                    bowlBall.rigidbody.isKinematic = false;
                    isFollowCam = true;
                    throws++;
                    currThrow++;
                    counter++;
                    fromIntro = false;

                }
            }

            // Only a fully pressed trigger (axis value exactly 1) moves the ball. Ball and camera
            // move together by 0.01 per frame along z, within -0.6 to 0.8. The step does not scale
            // with frame time, so one second held at 60 fps moves 0.6.
            if (Input.GetAxis("lefttrigger") == 1) {


                Vector3 pos = bowlBall.transform.position;
                Vector3 camPos = mainCam.transform.position;

                if (pos.z < 0.8f) {
                    pos.z += 0.01f;
                    camPos.z += 0.01f;

                    bowlBall.transform.position = pos;
                    mainCam.transform.position = camPos;
                }

            } else if (Input.GetAxis("righttrigger") == 1) {

                Vector3 pos = bowlBall.transform.position;
                Vector3 camPos = mainCam.transform.position;

                if (pos.z > -0.6f) {
                    pos.z -= 0.01f;
                    camPos.z -= 0.01f;

                    bowlBall.transform.position = pos;
                    mainCam.transform.position = camPos;
                }

            }

            // Freezes the current speed and shows "Unset sp.". canUnset becomes true only a second
            // later, so the unset check just below cannot fire in this same frame.
            if (Input.GetButton("y") && canReset == true) {
                canTakeShot = true;
                canReset = false;
                snappedSpeed = speed;
                varySpeed = false;
                setSpeed = "Unset sp.";

                StartCoroutine(canUnsetSpeed());


            }
            // Clears the speed so the bar oscillates again. Setting is locked for a second.
            if (Input.GetButton("y") && canUnset == true) {

                canTakeShot = false;
                snappedSpeed = 0;
                varySpeed = true;
                setSpeed = "Set speed";
                canUnset = false;

                StartCoroutine(canReSetSpeed());
            }
        }

        // Runs every frame of the roll. It passes the snapped speed to bowlball, pans the camera
        // at 0.85 units per second along x, and forwards full left-stick deflection as a steering
        // flag.
        if (isFollowCam == true) {
            showDirecting = true;
            bowlball.isBowling = true;
            bowlball.throwSpeed = snappedSpeed;
            isBowling = false;
            Vector3 camPos = mainCam.transform.position;
            camPos.x += 0.85f*Time.deltaTime;
            mainCam.transform.position = camPos;
            if (Input.GetAxis ("leftstickx") == 1) {
                bowlball.forceRight = true;               
            }
            if (Input.GetAxis ("leftstickx") == -1) {
                bowlball.forceLeft = true;
            }
            // The static goCrashCam flag ends the follow phase and hands over to the crash camera
            // block on the next frame.
            if (goCrashCam == true) {
                showDirecting = false;
                setCamToCrashCam = true;
                isFollowCam = false;
            }
        }

        // Ping-pongs at 5 units per second. Going from 10 to 15 takes about one second, and the
        // value can pass a bound by one frame's step before the direction flips.
        if (varySpeed == true) {
            if (speed >= 15) {
                speedToggle = true;
            } else if (speed <= 10) {
                speedToggle = false;
            }

            if (speedToggle == false) {
                speed += 5*Time.deltaTime;
            }
            else if (speedToggle == true) {
                speed -= 5*Time.deltaTime;
            }
        }
    }


    /// <summary>
    /// Adds one to throwScore for each raised hit flag and returns at most ten per call. Each
    /// counted pin has its flag cleared, its icon switched to pinNumbers[10] and its removal mark
    /// set. A pin is counted again only if its flag is raised again.
    /// </summary>
    void CalculateScore() {
        if (isPin1Hit == true) {

            pin1 = pinNumbers[10];
            throwScore++;

            isPin1Hit = false;
            markPin1Removal = true;

        }
        if (isPin2Hit == true) {

            pin2 = pinNumbers[10];
            throwScore++;

            isPin2Hit = false;
            markPin2Removal = true;

        }
        if (isPin3Hit == true) {  
            pin3 = pinNumbers[10];
            throwScore++;

            isPin3Hit = false;
            markPin3Removal = true;
            
        }
        if (isPin4Hit == true) {

            pin4 = pinNumbers[10];
            throwScore++;
            
            isPin4Hit = false;
            markPin4Removal = true;
            
        }
        if (isPin5Hit == true) {

            pin5 = pinNumbers[10];
            throwScore++;

            isPin5Hit = false;
            markPin5Removal = true;
            
        }
        if (isPin6Hit == true) {

            pin6 = pinNumbers[10];
            throwScore++;

            isPin6Hit = false;
            markPin6Removal = true;
            
        }
        if (isPin7Hit == true) {

            pin7 = pinNumbers[10];
            throwScore++;

            isPin7Hit = false;
            markPin7Removal = true;
            
        }
        if (isPin8Hit == true) { 

            pin8 = pinNumbers[10];
            throwScore++;

            isPin8Hit = false;
            markPin8Removal = true;
            
        }
        if (isPin9Hit == true) { 

            pin9 = pinNumbers[10];
            throwScore++;

            isPin9Hit = false;
            markPin9Removal = true;
            
        }
        if (isPin10Hit == true) { 

            pin10 = pinNumbers[10];
            throwScore++;

            isPin10Hit = false;
            markPin10Removal = true;
            
        }
        
    }
    /// <summary>
    /// Restores all ten pins, whatever their marks: collider and renderer are re-enabled, the pose
    /// from Start is restored, and the rigidbody is made non-kinematic. Every tag from "pin1" to
    /// "pin10" must still exist.
    /// </summary>
    void ResetPinsFrame() {

        GameObject.FindGameObjectWithTag("pin1").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin1").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin1").transform.position = pinPositions[0];
        GameObject.FindGameObjectWithTag("pin1").transform.rotation = Quaternion.Euler(pinRotations[0]);
        GameObject.FindGameObjectWithTag("pin1").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin2").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin2").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin2").transform.position = pinPositions[1];
        GameObject.FindGameObjectWithTag("pin2").transform.rotation = Quaternion.Euler(pinRotations[1]);
        GameObject.FindGameObjectWithTag("pin2").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin3").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin3").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin3").transform.position = pinPositions[2];
        GameObject.FindGameObjectWithTag("pin3").transform.rotation = Quaternion.Euler(pinRotations[2]);
        GameObject.FindGameObjectWithTag("pin3").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin4").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin4").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin4").transform.position = pinPositions[3];
        GameObject.FindGameObjectWithTag("pin4").transform.rotation = Quaternion.Euler(pinRotations[3]);
        GameObject.FindGameObjectWithTag("pin4").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin5").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin5").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin5").transform.position = pinPositions[4];
        GameObject.FindGameObjectWithTag("pin5").transform.rotation = Quaternion.Euler(pinRotations[4]);
        GameObject.FindGameObjectWithTag("pin5").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin6").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin6").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin6").transform.position = pinPositions[5];
        GameObject.FindGameObjectWithTag("pin6").transform.rotation = Quaternion.Euler(pinRotations[5]);
        GameObject.FindGameObjectWithTag("pin6").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin7").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin7").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin7").transform.position = pinPositions[6];
        GameObject.FindGameObjectWithTag("pin7").transform.rotation = Quaternion.Euler(pinRotations[6]);
        GameObject.FindGameObjectWithTag("pin7").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin8").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin8").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin8").transform.position = pinPositions[7];
        GameObject.FindGameObjectWithTag("pin8").transform.rotation = Quaternion.Euler(pinRotations[7]);
        GameObject.FindGameObjectWithTag("pin8").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin9").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin9").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin9").transform.position = pinPositions[8];
        GameObject.FindGameObjectWithTag("pin9").transform.rotation = Quaternion.Euler(pinRotations[8]);
        GameObject.FindGameObjectWithTag("pin9").gameObject.rigidbody.isKinematic = false;

        GameObject.FindGameObjectWithTag("pin10").gameObject.GetComponent<CapsuleCollider>().enabled = true;
        GameObject.FindGameObjectWithTag("pin10").gameObject.renderer.enabled = true;
        GameObject.FindGameObjectWithTag("pin10").transform.position = pinPositions[9];
        GameObject.FindGameObjectWithTag("pin10").transform.rotation = Quaternion.Euler(pinRotations[9]);
        GameObject.FindGameObjectWithTag("pin10").gameObject.rigidbody.isKinematic = false;
        
        
    }

    /// <summary>
    /// Returns only the pins marked by CalculateScore to their stored position and rotation, then
    /// clears each mark. Unmarked pins stay where they are.
    /// </summary>
    void ResetPins() {
        if (markPin1Removal == true) { 
            GameObject.FindGameObjectWithTag("pin1").transform.position = pinPositions[0];
            GameObject.FindGameObjectWithTag("pin1").transform.rotation = Quaternion.Euler(pinRotations[0]);
            markPin1Removal = false;
        }
        if (markPin2Removal == true) { 
            GameObject.FindGameObjectWithTag("pin2").transform.position = pinPositions[1];
            GameObject.FindGameObjectWithTag("pin2").transform.rotation = Quaternion.Euler(pinRotations[1]);
            markPin2Removal = false;
        }
        if (markPin3Removal == true) { 
            GameObject.FindGameObjectWithTag("pin3").transform.position = pinPositions[2];
            GameObject.FindGameObjectWithTag("pin3").transform.rotation = Quaternion.Euler(pinRotations[2]);
            markPin3Removal = false;
        }
        if (markPin4Removal == true) {
            GameObject.FindGameObjectWithTag("pin4").transform.position = pinPositions[3];
            GameObject.FindGameObjectWithTag("pin4").transform.rotation = Quaternion.Euler(pinRotations[3]);
            markPin4Removal = false;
        }
        if (markPin5Removal == true) {
            GameObject.FindGameObjectWithTag("pin5").transform.position = pinPositions[4];
            GameObject.FindGameObjectWithTag("pin5").transform.rotation = Quaternion.Euler(pinRotations[4]);
            markPin5Removal = false;
        }
        if (markPin6Removal == true) {
            GameObject.FindGameObjectWithTag("pin6").transform.position = pinPositions[5];
            GameObject.FindGameObjectWithTag("pin6").transform.rotation = Quaternion.Euler(pinRotations[5]);
            markPin6Removal = false;
        }
        if (markPin7Removal == true) {
            GameObject.FindGameObjectWithTag("pin7").transform.position = pinPositions[6];
            GameObject.FindGameObjectWithTag("pin7").transform.rotation = Quaternion.Euler(pinRotations[6]);
            markPin7Removal = false;
        }
        if (markPin8Removal == true) {
            GameObject.FindGameObjectWithTag("pin8").transform.position = pinPositions[7];
            GameObject.FindGameObjectWithTag("pin8").transform.rotation = Quaternion.Euler(pinRotations[7]);
            markPin8Removal = false;
        }
        if (markPin9Removal == true) {
            GameObject.FindGameObjectWithTag("pin9").transform.position = pinPositions[8];
            GameObject.FindGameObjectWithTag("pin9").transform.rotation = Quaternion.Euler(pinRotations[8]);
            markPin9Removal = false;
        }
        if (markPin10Removal == true) {
            GameObject.FindGameObjectWithTag("pin10").transform.position = pinPositions[9];
            GameObject.FindGameObjectWithTag("pin10").transform.rotation = Quaternion.Euler(pinRotations[9]);
            markPin10Removal = false;
        }
    }

    /// <summary>
    /// Immediate-mode GUI. It can run several times per frame and draws only from the current
    /// flags, so it holds no state apart from the speed slider.
    /// </summary>
    void OnGUI() {




        if (showDebugInf == true) {

            GUI.Label(new Rect(50, 50, 500, 250), "!DEBUG!-throws: "+throws);
            GUI.Label(new Rect(50, 65, 500, 250), "!DEBUG!-Current throw: "+currThrow);
            GUI.Label(new Rect(50, 80, 500, 250), "!DEBUG!-isSpare: "+isSpare);
            GUI.Label(new Rect(50, 95, 500, 250), "!DEBUG!-Counter: "+counter);
        }

        if (showBallTexture == true) {

            // The group is placed relative to the right screen edge and shows the texture at
            // selTexIndex between the d-pad hints.
            GUI.BeginGroup(new Rect(Screen.width-1180, 150, 600, 400), string.Empty, defaultGroup);
            
            GUI.Label (new Rect(50, 25, 150, 50), "Choose your ball...", defaultStyle);
            GUI.DrawTexture(new Rect (90, 160, 60, 60), ouya_dpadl);
            GUI.DrawTexture(new Rect(168,70,256,256), ballTexes[selTexIndex]);
            GUI.DrawTexture(new Rect (440, 160, 60, 60), ouya_dpadr);

            GUI.Label(new Rect(355, 350, 150, 30), "I choose this ball!", defaultStyle);
            GUI.DrawTexture(new Rect (520, 348, 45, 45), ouya_o);
            
            GUI.EndGroup();
        }


        if (showScoreCamContinueLabel == true) {

            GUI.BeginGroup(new Rect(Screen.width-1100, Screen.height-150, 1100, 50));
           
            // The upload status line shows only after the game ends.
            if (showUpload == true) {

                GUI.DrawTexture(new Rect(0, 0, 45, 45), ouya_u);
                GUI.Label(new Rect(50, 0, 150, 50), txtUpload, defaultStyle);

            }
            GUI.Label(new Rect(815, 0, 235, 50), continueLabel, defaultStyle);
            GUI.DrawTexture(new Rect(935, 0, 45, 45), ouya_a);

            GUI.EndGroup();

        }

        if (isBowling == true && showGameUI == true) {

            GUI.DrawTexture(new Rect(Screen.width-900, Screen.height-125, 800, 50), gradient);

            GUI.BeginGroup(new Rect(Screen.width-900, Screen.height-125, 800, 50));

            if (canTakeShot == true) {
                GUI.Label(new Rect(195, 2, 50, 50), "Take a shot", defaultStyle);
                GUI.DrawTexture(new Rect(290, 0, 45, 45), ouya_o);
            }

            GUI.Label(new Rect(340, 2, 50, 50), setSpeed, defaultStyle);
            GUI.DrawTexture(new Rect(420, 0, 45, 45), ouya_y);

            GUI.Label(new Rect(480, 2, 50, 50), "Move left", defaultStyle);
            GUI.DrawTexture(new Rect(570, 0, 45, 45), ouya_lt);

            GUI.Label(new Rect(640, 2, 50, 50), "Move Right", defaultStyle);
            GUI.DrawTexture(new Rect (740, 0, 45, 45), ouya_rt);

            GUI.EndGroup();



            GUI.BeginGroup(new Rect(100, Screen.height-380, 34, 300));
            // The top of the slider maps to 15 and the bottom to 10. Its return value is written
            // back into speed on every GUI pass, alongside the oscillation in Update.
            speed = GUI.VerticalSlider(new Rect(0, 0, 34, 300), speed, 15, 10, sliderStyle, sliderThumbStyle);
            GUI.EndGroup();

            // The pin diagram is a triangle: pins 7 to 10 in the back row, then 4 to 6, then 2 and
            // 3, with pin 1 in front. Icons are 50 px wide at 60 px spacing, and each row is
            // indented by a further 30 px.
            GUI.BeginGroup(new Rect(Screen.width-300, 70, 300, 300));

            GUI.DrawTexture(new Rect(0, 0, 50, 50), pin7);
            GUI.DrawTexture(new Rect(60, 0, 50, 50), pin8);
            GUI.DrawTexture(new Rect(120, 0, 50, 50), pin9);
            GUI.DrawTexture(new Rect(180, 0, 50, 50), pin10);

            GUI.DrawTexture(new Rect(30, 60, 50, 50), pin4);
            GUI.DrawTexture(new Rect(90, 60, 50, 50), pin5);
            GUI.DrawTexture(new Rect(150, 60, 50, 50), pin6);

            GUI.DrawTexture(new Rect(60, 120, 50, 50), pin2);
            GUI.DrawTexture(new Rect(120, 120, 50, 50), pin3);

            GUI.DrawTexture(new Rect(90, 180, 50, 50), pin1);

            GUI.EndGroup();
        }



        // Shown only during the roll, while the stick can steer the ball.
        if (showDirecting == true) {


            GUI.BeginGroup(new Rect(100, 100, 400, 50));
            GUI.DrawTexture(new Rect(0,0, 45, 45), ouya_lsleft);
            GUI.DrawTexture(new Rect(50, 0, 45, 45), ouya_lsright);
            GUI.Label(new Rect(100, 0, 300, 50), "To direct the shot", defaultStyle);
            GUI.EndGroup();

        }




    }

    /// <summary>
    /// Waits introCamWaitSec seconds from Start and then enables ball selection.
    /// </summary>
    IEnumerator introCamWait()
    {
        yield return new WaitForSeconds(introCamWaitSec);
        showBallTexture = true;
    }
    
    /// <summary>
    /// Re-arms "y" for unsetting one second after a speed is set.
    /// </summary>
    IEnumerator canUnsetSpeed()
    {

        yield return new WaitForSeconds(1);
        canUnset = true;
    }

    /// <summary>
    /// Re-arms "y" for setting one second after the speed is unset.
    /// </summary>
    IEnumerator canReSetSpeed()
    {
        yield return new WaitForSeconds(1);
        canReset = true;
    }

    /// <summary>
    /// The view stays on crashCam for four seconds, then moves to crashCam1 for four seconds and
    /// crashCam2 for four more. After about twelve seconds, it asks Update to score.
    /// UnloadUnusedAssets then frees assets that nothing references any longer.
    /// </summary>
    IEnumerator reset()
    {
        
        yield return new WaitForSeconds(4);
        mainCam.transform.position = crashCam1.position;
        mainCam.transform.rotation = Quaternion.Euler(crashCam1.rotation.x, crashCam1.rotation.y, crashCam1.rotation.z);
        yield return new WaitForSeconds(4);
        mainCam.transform.position = crashCam2.position;
        mainCam.transform.rotation = Quaternion.Euler(crashCam2.rotation.x, crashCam2.rotation.y, crashCam2.rotation.z);
        yield return new WaitForSeconds(4);
        setCamToScoreCam = true;
        Resources.UnloadUnusedAssets();

    }
    /// <summary>
    /// Hides the score text for two seconds while chenge shows its strike state, then restores
    /// both.
    /// </summary>
    IEnumerator strikeToNormal()
    {
        scoresObj.gameObject.SetActive(false);
        chenge.changeToStrike();
        yield return new WaitForSeconds(2);
        chenge.changeToDefault();
        scoresObj.gameObject.SetActive(true);
        Resources.UnloadUnusedAssets();
    }
    /// <summary>
    /// Same two-second sequence as the strike display, but using chenge's spare state.
    /// </summary>
    IEnumerator spareToNormal()
    {
        scoresObj.gameObject.SetActive(false);
        chenge.changeToSpare();
        yield return new WaitForSeconds(2);
        chenge.changeToDefault();
        scoresObj.gameObject.SetActive(true);
        Resources.UnloadUnusedAssets();
    }
}
