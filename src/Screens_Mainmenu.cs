/*
 * Runs a gamepad main menu in which boolean show flags choose what OnGUI draws and which held
 * buttons Update reacts to. Start shows the background and the y prompt. Pressing y brings up the
 * choice bar, where o stores "game" in controls.lvlToLoad and loads the controls scene. Pressing u
 * instead opens the score panel and starts a download. The fetch coroutine splits the reply into
 * entries that OnGUI lays out as rows, and a returns to the choice bar.
 */
using UnityEngine;
using System.Collections;
using System;

[RequireComponent(typeof(AudioSource))]
public class Screens_Mainmenu : MonoBehaviour {

    public Texture2D ouya_o;
    public Texture2D ouya_u;
    public Texture2D ouya_a;
    public Texture2D ouya_y;
    public Texture2D ouya_home;

    public AudioClip click;
    public AudioClip locked;

    public Texture menuBg;
    public Texture secndBg;
    public Texture pressE;
    public Texture startG;
    public Texture QuitG;
    public Texture ViewSts;

    public int levelToLoad;//set the level to load e.g game
	
    //texture for one player menu2
    public Texture2D tex1;
    public Texture2D tex2;
    public Texture2D tex3;
    public Texture2D tex4;
    public Texture2D tex5;
    public Texture2D tex6;
	
	private Texture2D texToShow;

    public GUIStyle dlcButton;
    public GUIStyle areaBgStyle;
    public GUIStyle pressEStyle;
    public GUIStyle startGStyle;
    public GUIStyle quitGStyle;
    public GUIStyle viewStsStyle;
    public GUIStyle player1NameStyle;
    public GUIStyle player2NameStyle;
    public GUIStyle chooseBallStyle;
    public GUIStyle pressEToPlayStyle;
    public GUIStyle textFieldsStyle;
    public GUIStyle plyrbtnsStyle;
    public GUIStyle toggle5Style;
    public GUIStyle toggle10Style;
    public GUIStyle toggleOwnMscStyle;
    public GUIStyle groupStyle;
    public GUIStyle defaultStyle;
    public GUIStyle defaultGroupStyle;

    /// <summary>
    /// Filled from the PlayerPrefs key userName in Start.
    /// </summary>
    private string player1Name = string.Empty;

    /// <summary>
    /// Each show flag gates one block in OnGUI and the matching checks in Update. Changing these
    /// flags is how the menu moves between screens.
    /// </summary>
    private bool showBg = false;
    private bool showPressEnter = false;
    private bool showStrtGame = false;
    private bool showPlyr1Name = false;
    private bool showPlyr2Name = false;
    private bool showChooseBall = false;
    private bool showPressEToPlay = false;
    private bool showSecndBg = false;
    private bool showPlyrBg = false;

    private bool game5 = false;
    private bool game10 = false;

    private bool useOwnMusic = false;

    private bool showSettings = false;
    private bool showSocial = false;
    private bool showCount = false;
    private bool show1PlayerMenu1 = false;
	
    private bool showExchangeScores = false;

	/// <summary>
	/// While true, Update turns this object about its y axis at 5 degrees per second.
	/// </summary>
	private bool pressed=false;
	private bool showLocked=false;
	
	/// <summary>
	/// Stays null until the first successful download, which is why OnGUI checks it before drawing
	/// rows.
	/// </summary>
	private string[] entries;
	/// <summary>
	/// Status line drawn at the top of the score panel; fetchHigestScores and fetch overwrite it.
	/// </summary>
	private string testScores = "Downloading data...";

    private Vector2 scrollpos = Vector2.zero;

    void Start()
    {
		
        // Only the background and the y prompt start visible; every other panel waits on a button
        // press.
        showBg = true;
        showPressEnter = true;
		texToShow = tex1;
		
		player1Name = PlayerPrefs.GetString("userName");
    }
	
	
	/// <summary>
	/// Resets the status text and posts a form holding one placeholder field. The request is then
	/// handed to fetch. Until the new reply is parsed, entries keeps the last list, so old rows
	/// stay on screen.
	/// </summary>
	void fetchHigestScores(){
		testScores="Downloading data . . .";
		
		string url="http://exchange.scores.example/ignl/bowling/downloadten.php";
		
		WWWForm form = new WWWForm();
		
        form.AddField("null","null");
		
        WWW www = new WWW(url, form);
		
		StartCoroutine(fetch(www));
	}
	
     /// <summary>
     /// Waits for the request to finish. On success it decodes the body as UTF-8 and stores the
     /// split entries. On error only the status text changes, so entries stays null or keeps the
     /// previous list.
     /// </summary>
     IEnumerator fetch(WWW www) {
		
    	yield return www;
       	if (www.error == null) {
        byte[] data = www.bytes;
        string responsestring = System.Text.Encoding.UTF8.GetString(data,0,data.Length);
        
		// Each '#'-separated entry is drawn only when it holds at least three '|' fields. An empty
		// entry, such as one after a trailing '#', has only one field and is skipped.
		entries = responsestring.Split('#');
		testScores="Highscores - On exchange.scores.example";
		}else{
			testScores="There was an error while downloading";
		}
}

    /// <summary>
    /// Input.GetButton stays true on every frame a button is held. Each branch clears the flag that
    /// enabled it, so a held button fires that branch once. The checks run top to bottom within one
    /// frame, so a flag raised by an earlier branch can be acted on by a later one if the same
    /// button is still down.
    /// </summary>
    void Update()
    {
		//if press home button
		if(pressed==true){
			transform.Rotate(new Vector3 (0, Time.deltaTime*5, 0));
       Debug.Log(transform.rotation);
		}
		
        if (showPressEnter == true && Input.GetButton("y"))
        {
            playClick();
            showPressEnter = false;
            showCount = true;
        }
		
        if (showStrtGame == true && Input.GetButton("o"))
        {
            playClick();
            showStrtGame = false;
            showCount = true;
        }
		
        if(showCount==true && Input.GetButton("o"))
        {
            playClick();
            showCount=false;
            // The target name is stored in the static controls.lvlToLoad before the controls scene
            // loads.
            controls.lvlToLoad="game";
				Application.LoadLevel("controls");
        }
		
        if (showCount == true && Input.GetButton("u"))
        {
            playClick();
            showCount = false;
			// Each opening of the score panel hides the choice bar and starts a fresh download.
			showExchangeScores = true;
			fetchHigestScores();
        }
		
		if (showExchangeScores == true && Input.GetButton("a"))
        {
			playClick();
			// Closing returns to the choice bar without clearing entries.
			showCount = true;
			showExchangeScores = false;
		}
		

        if (show1PlayerMenu1 == true && Input.GetButton("o"))
        {
            playClick();
			controls.lvlToLoad="game";
				Application.LoadLevel("controls");
        }

        if (show1PlayerMenu1 == true && Input.GetButton("y"))
        {
            playClick();
            // Loads the scene with build index 1.
            Application.LoadLevel(1);
        }
      
    }

    private void playClick()
    {
        // The audio property is this object's AudioSource, which RequireComponent guarantees.
        // Clips play at half volume and can overlap.
        audio.PlayOneShot(click, 0.5f);
    }
	
	private void playLocked()
    {
        audio.PlayOneShot(locked, 0.5f);
    }

    void OnGUI()
    {
        if (showBg == true)
        {
            // Drawn first so that the later panels appear on top, since OnGUI draws in call order.
            GUI.DrawTexture(new Rect(-1, 0, Screen.width+1, Screen.height), menuBg);
        }



       

        if (showCount == true)
        {
            // Child rects are relative to the group. On a 1920-wide screen the group starts at x
            // 460, so the score label at 830 lands at 1290.
            GUI.BeginGroup(new Rect(Screen.width / 2 - 500, Screen.height - 180, 1080, 80), string.Empty, defaultStyle);
			
            GUI.Label(new Rect(0, 0, 200, 30), "10 frame game", defaultStyle);
            GUI.DrawTexture(new Rect(115, -2, 45, 45), ouya_o);

            GUI.Label(new Rect(830, 0, 200, 30), "Exchange scores ", defaultStyle);
            GUI.DrawTexture(new Rect(975, -2, 45, 45), ouya_u);

            GUI.EndGroup();
        }


        if (show1PlayerMenu1 == true)
        {
			GUI.BeginGroup(new Rect(Screen.width / 2-250, Screen.height/2-100, 500, 250), string.Empty, defaultGroupStyle);
            GUI.Label(new Rect(50, 50, 400, 200), "Statistics cannot be uploaded on Scoreboard Exchange if you are not logged in!", defaultStyle);
            GUI.Label(new Rect(25, 200, 400, 30), "I don't care ! ", defaultStyle);
            GUI.DrawTexture(new Rect(150, 198, 45, 45), ouya_o);
            GUI.Label(new Rect(285, 200, 400, 30), "What!? , login to Exchange! ", defaultStyle);
            GUI.DrawTexture(new Rect(445, 198, 45, 45), ouya_y);
            GUI.EndGroup();
        }
		
       
		
		if(showLocked == true){
			GUI.BeginGroup(new Rect(Screen.width / 2-250, Screen.height/2-100, 500, 250), string.Empty, defaultGroupStyle);
            GUI.Label(new Rect(50, 50, 400, 200), "This option will unlock when Bowling Statistics has opened", defaultStyle);
            GUI.Label(new Rect(25, 200, 400, 30), "Close", defaultStyle);
            GUI.DrawTexture(new Rect(75, 198, 45, 45), ouya_a);
            GUI.EndGroup();
		}

        if (showExchangeScores == true)
        {
				// The panel runs from y 100 to 100 pixels above the bottom. The Close label at
				// Screen.height-245 therefore sits 45 pixels above the group's inner bottom edge,
				// and anything past that edge is clipped.
				GUI.BeginGroup(new Rect(Screen.width / 2-250, 100, 500, Screen.height-200), string.Empty, defaultGroupStyle);
				GUI.Label(new Rect(25, 25, 400, 200), testScores, defaultStyle);
				// r counts drawn rows from 1, placing them at y 85, 115, 145 and so on. Skipped
				// entries do not advance r.
				int r=1;

				if(entries != null){
				foreach(string e in entries){
					string[] v = e.Split('|');
					if(v.Length < 3) continue;
					GUI.BeginGroup(new Rect(20, 30*r+55, 460, 55),string.Empty);
					// Fields appear in reverse order: the third at x 0, the second at x 200 and
					// the first in a 60-wide column at x 400.
					GUI.Label(new Rect(0, 5, 200, 35), v[2], defaultStyle);
					GUI.Label(new Rect(200, 5, 200, 35), v[1], defaultStyle);
					GUI.Label(new Rect(400, 5, 60, 35), v[0], defaultStyle);
					GUI.EndGroup();
					r++;
				}
				}

            	GUI.Label(new Rect(25, Screen.height-245, 400, 30), "Close", defaultStyle);
            	GUI.DrawTexture(new Rect(75, Screen.height-247, 45, 45), ouya_a);
            	GUI.EndGroup();
        }


        if (showPressEnter == true)
        {
            GUI.BeginGroup(new Rect(Screen.width / 2 - 90, Screen.height - 150, 500, 100), string.Empty, defaultStyle);
            GUI.Label(new Rect(0, 0, 300, 100), "Press ", defaultStyle);
            GUI.DrawTexture(new Rect(58, -2, 45, 45), ouya_y);
            GUI.Label(new Rect(110, 0, 300, 100), "to start", defaultStyle);
            GUI.EndGroup();
        }

        if (showStrtGame == true)
        {
            GUI.BeginGroup(new Rect(Screen.width / 2 - 500, Screen.height - 180, 1080, 80), string.Empty, defaultStyle);
            GUI.Label(new Rect(150, 0, 200, 30), "Play the game ", defaultStyle);
            GUI.DrawTexture(new Rect(275, -2, 45, 45), ouya_o);

            GUI.Label(new Rect(500, 0, 200, 30), "Settings ", defaultStyle);
            GUI.DrawTexture(new Rect(575, -2, 45, 45), ouya_u);

            GUI.Label(new Rect(850, 0, 200, 30), "Social ", defaultStyle);
            GUI.DrawTexture(new Rect(910, -2, 45, 45), ouya_y);

            GUI.EndGroup();
        }



    }
}
