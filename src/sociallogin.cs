/*
 * Drives a Unity login screen drawn with immediate-mode GUI, where Update and OnGUI both branch on
 * shared bool flags that the coroutines change. In the username-only panel, pressing O saves the
 * typed name to PlayerPrefs and loads scene 2 with no server contact. In the exchange panel, O
 * posts the credentials, and ingameLoginDo or verify reads the text reply and chooses a scene
 * load, verify mode or a status message. An availability check retries every five seconds, up to
 * five times. While a request runs, a connecting overlay cycles four icons.
 */
using UnityEngine;
using System.Collections;

public class sociallogin : MonoBehaviour {
	
	public AudioClip click;
	public AudioClip locked;
	
	/// <summary>
	/// Prefilled from PlayerPrefs in Start and edited by the text fields in OnGUI; sent as the user
	/// field of both the login request and the verify request.
	/// </summary>
	string userName = string.Empty;	
	string password = string.Empty;

	int selectedField = 2;
	
	public GUIStyle errorStyle;
	public GUIStyle defaultStyle;
	public GUIStyle defaultGroupStyle;
	public GUIStyle defaultTextFieldStyle;
	
	bool setToUserBox;
	bool setToPassBox;
	
	public Texture2D ouya_o;
	public Texture2D ouya_u;
	public Texture2D ouya_y;
	public Texture2D ouya_dpad;
	
	public Texture2D background;
	public Texture2D loadingbg;
	
	public Texture2D online;
	public Texture2D offline;
	
	/// <summary>
	/// While true, OnGUI draws the full-screen connecting overlay over the active panel, and Update
	/// keeps the icon animation running.
	/// </summary>
	bool showConnecting;
	/// <summary>
	/// Set true only in loginServerAvailable, once the check ends on any of its branches; it is
	/// never cleared.
	/// </summary>
	bool showMain;
	
	bool showStreamIcon1;
	bool showStreamIcon2;
	bool showStreamIcon3;
	bool showStreamIcon4;
	
	public Texture2D stream_1;
	public Texture2D stream_2;
	public Texture2D stream_3;
	public Texture2D stream_4;
	
	/// <summary>
	/// Gate for starting streamIcon: the coroutine clears it while a cycle runs and sets it again
	/// when the cycle ends, so only one cycle is started at a time.
	/// </summary>
	bool gotoEnum;
	
	string connectText = "Connecting to exchange...";
	
	/// <summary>
	/// Counts the availability retries already scheduled; loginServerAvailable compares it against
	/// 5.
	/// </summary>
	int tries;
	
	string serverText = "Exchange offline";
	
	/// <summary>
	/// Icon for the server status box, chosen by loginServerAvailable.
	/// </summary>
	Texture2D iconToShow;
	
	string statusText;

	/// <summary>
	/// Caption drawn beside the Y icon; the login replies switch it between Register and Verify.
	/// </summary>
	string yLabel = "Register";

	bool showNotific;

	/// <summary>
	/// Starts true, so the username-only panel and its input handling are active from the first
	/// frame; no code in this class clears it.
	/// </summary>
	bool showNew = true;
	
	/// <summary>
	/// Set when a login reply asks for verification; while it is true, Y no longer opens the
	/// registration notice.
	/// </summary>
	bool isVerifying;
	
	// Use this for initialization
	void Start () {
		// PlayerPrefs.GetString returns an empty string for a missing key, so a first run starts
		// with empty fields.
		userName = PlayerPrefs.GetString("saveplayername");
		password = PlayerPrefs.GetString("savepassword");
	}
	
	void checkAvailability()
	{

	string url = "http://exchange.bowling.example/ignl/bowling/check.php";

	WWWForm form = new WWWForm ();
		// Passing a form makes WWW send a POST request; this field carries no user data.
		form.AddField ("null", "null");

	WWW download = new WWW (url,form);

	// loginServerAvailable handles the reply asynchronously and may schedule a retry through
	// waitRetry.
	StartCoroutine (loginServerAvailable(download));

	
	}
	
	void ingameLogin()
	{
		// Raising both flags shows the overlay and lets Update start the icon animation on the
		// next frame.
		showConnecting = true;
		gotoEnum = true;
		connectText = "Contacting exchange...";

		string url = "https://exchange.bowling.example/ignl/bowling/ingamelogin.php";
		
		WWWForm form = new WWWForm ();
		form.AddField ("user", userName);
			form.AddField ("pass", password);
		
		WWW download = new WWW (url,form);
		
	StartCoroutine (ingameLoginDo(download));
		
	}

	void verifyAcc()
	{
		showConnecting = true;
		gotoEnum = true;
		connectText = "Verifying your account...";
		
		string url = "https://exchange.bowling.example/ignl/bowling/verify.php";
		
		WWWForm form = new WWWForm ();
		form.AddField ("user", userName);
		form.AddField ("pass", password);
		
		WWW download = new WWW (url,form);
		
		StartCoroutine (verify(download));
		
	}

	/// <summary>
	/// Waits for the verify reply. If the reply contains success!, it leaves verify mode and logs
	/// in again through ingameLogin; otherwise it shows a status message. Every branch lowers
	/// showConnecting and gotoEnum.
	/// </summary>
	IEnumerator verify (WWW www)
	{
		// Yielding the WWW object suspends the coroutine until the download completes; error is
		// null when the request succeeded.
		yield return www;
		if(www.error == null)
		{

			byte[] data = www.bytes;
			// Decoded as ASCII, so any non-ASCII byte becomes '?'; only substring checks follow.
			string responsestring = System.Text.Encoding.ASCII.GetString(data);
			Debug.Log(responsestring);
			if(responsestring.Contains("success!"))
			{
				
				//turn off loading bar and stop loading screen
				
				showConnecting = false;
				gotoEnum = false;

				// Leaving verify mode makes Y open the registration notice again before the login
				// is retried.
				isVerifying = false;

				yLabel = "Register";

				ingameLogin();

			}else
			{
				
				showConnecting = false;
				gotoEnum = false;
				
				statusText = "No record found try again.";
			}
		}else{
			
			showConnecting = false;
			gotoEnum = false;
			
			statusText = "Error while logging in , try again later";
		}
	}
	
	/// <summary>
	/// Handles the login reply three ways: success loads scene 2 and stores the returned name and
	/// id; reqverify switches the panel into verify mode; anything else reports bad credentials.
	/// </summary>
	IEnumerator ingameLoginDo (WWW www)
	{
		yield return www;
			if(www.error == null)
			{
				
				byte[] data = www.bytes;
				string responsestring = System.Text.Encoding.ASCII.GetString(data);
				Debug.Log(responsestring);
					if(responsestring.Contains("success!"))
					{
						
						//turn off loading bar and stop loading screen
						
						string[] responseDat = responsestring.Split('#');
				
						showConnecting = false;
						gotoEnum = false;
						
						//save the username and userid for recall
						
						Application.LoadLevel(2);
						// responseDat comes from splitting the reply on '#'. For example,
						// success!#bob#42 gives responseDat[1] = bob and responseDat[2] = 42. A
						// reply with fewer than three fields throws IndexOutOfRangeException, and
						// a non-numeric id throws FormatException.
						PlayerPrefs.SetString("userName",responseDat[1]);
						PlayerPrefs.SetInt("userId",System.Convert.ToInt32(responseDat[2]));

					}else
					{
						// Checked only when success! is absent, so a reply containing both markers
						// counts as a success.
						if(responsestring.Contains("reqverify"))
						{

							showConnecting = false;
							gotoEnum = false;
							
							isVerifying = true;

							yLabel = "Verify";
						
							statusText = "Verify account by pressing Y button";

						}else{

							showConnecting = false;
							gotoEnum = false;
							
							statusText = "The username or password is incorrect";
							
						}

					}
			}else{
				
				showConnecting = false;
				gotoEnum = false;
				
				statusText = "Error while logging in , try again later";
			}
	}

	/// <summary>
	/// Sets the server status from the availability reply. A reply containing online shows the
	/// panel at once; any other reply retries through waitRetry while tries is below 5; a request
	/// error shows the panel as offline without retrying.
	/// </summary>
	IEnumerator loginServerAvailable(WWW www)
	{

		yield return www;

		if(www.error == null)
		{
			
			byte[] data = www.bytes;
			string responsestring = System.Text.Encoding.ASCII.GetString(data);
			
			if(responsestring.Contains("online"))
			{
				
				Debug.Log ("Exchange online");
				
				serverText = "Exchange is online";
				iconToShow = online;
				showConnecting = false;
				showMain = true;
				
			}else{
				
				Debug.Log ("Login server available : but no good answer was accepted");
				
				serverText = "Exchange not responding";
				// The online icon is kept on this branch; only a request error switches it to
				// offline.
				iconToShow = online;
				
				// waitRetry increments tries after restarting the check, so replies received at
				// tries 0 through 4 each schedule one more attempt: at most five retries and six
				// requests, after which the panel is shown with tries = 5.
				if(tries < 5)
				{
					
				StartCoroutine(waitRetry());
					
				}else
				{
					showConnecting = false;
					showMain = true;
				}
			}
			
		}else{
			
			Debug.Log("Error : login server unavailable");
			
			serverText = "Exchange is offline";
			iconToShow = offline;
			
			showConnecting = false;
			showMain = true;
		}
	}

	/// <summary>
	/// checkAvailability only starts the request, so tries goes up before the new reply is read;
	/// the first retry shows (Retry 1/5).
	/// </summary>
	IEnumerator waitRetry ()
	{
		yield return new WaitForSeconds(5f);
		checkAvailability();
		tries++;
		
		connectText = "(Retry "+tries+"/5)Connecting to exchange...";
		

		
		Debug.Log ("Retry : "+ tries);
	}
	
	// Update is called once per frame
	void Update () {
		
		// StartCoroutine runs streamIcon up to its first yield at once, and streamIcon clears
		// gotoEnum before that yield. No second cycle starts on later frames until the first one
		// finishes and sets the flag again.
		if(showConnecting && gotoEnum)
		{
			StartCoroutine(streamIcon());
		}
		
		if(showMain)
		{
			if(Input.GetButtonDown("o"))
			{
				// The name is saved and the stored password key deleted before the login starts,
				// so the next Start restores only the name.
				PlayerPrefs.SetInt("isLoggedIn",1);
				PlayerPrefs.SetString("saveplayername",userName);
				PlayerPrefs.DeleteKey("savepassword");
				ingameLogin();
				
			}
			
			// GetButton is true on every frame the button is held; this path marks isLoggedIn as 0
			// and loads scene 2 in offline mode.
			if(Input.GetButton("u"))
			{
				playClick();
				Application.LoadLevel(2);
				PlayerPrefs.SetInt("isLoggedIn",0);
			}
			
			// Outside verify mode, Y shows the registration notice, and notific opens the browser
			// after 10 seconds.
			if(Input.GetButtonDown("y") && !isVerifying)
			{
				playClick();
				showNotific = true;
				StartCoroutine(notific());
			}

			if(Input.GetButton("y") && isVerifying)
			{
				playClick();
			}
		}

		// Checked separately from showMain; if both flags are set, one press of O reaches both
		// handlers.
		if(showNew)
		{
			if(Input.GetButton("o"))
			{
				// An empty name is refused with a status message; otherwise the name is saved and
				// scene 2 loads with no server contact.
				if(userName.Length > 0)
				{
				PlayerPrefs.SetInt("isLoggedIn",1);
				PlayerPrefs.SetString("saveplayername",userName);
				Application.LoadLevel(2);
				}else{
					statusText = "Please fill in a username.";
				}
			}
		}
	}
	
	/// <summary>
	/// Panels are drawn in this order on each GUI pass, so later ones cover earlier ones: the
	/// connecting overlay hides the login panel, and the registration notice is drawn on top of
	/// everything.
	/// </summary>
	void OnGUI(){


		if(showNew)
		{
			GUI.BeginGroup(new Rect(Screen.width/2 - 250,Screen.height/2 -200,500,350),string.Empty,defaultGroupStyle);
			GUI.Label(new Rect(25,25,400,200),"Choose a username",defaultStyle);
						
			GUI.Label(new Rect(25,80,450,200),"Exchange has been removed from build 1.1 and up. The username will be saved on the OUYA.",defaultStyle);

			GUI.Label(new Rect(80,190,200,30),"Username",defaultStyle);
			GUI.SetNextControlName("usernamebox");
			// TextField limits input to 25 characters and returns the edited text, which is
			// written back on each pass.
			userName = GUI.TextField(new Rect(180,195,225,30),userName,25,defaultTextFieldStyle);

			GUI.Label(new Rect(80,220,200,30),statusText,errorStyle);
			
			GUI.Label(new Rect(350,300,400,30),"Continue",defaultStyle);
			GUI.DrawTexture(new Rect(435,298,45,45),ouya_o);

			GUI.EndGroup();

			
			GUI.BeginGroup(new Rect(100,100,250,60),string.Empty,defaultGroupStyle);
			
			GUI.DrawTexture(new Rect(10,10,45,45),ouya_dpad);
			
			GUI.Label(new Rect(60,10,300,60),"to select textfields",defaultStyle);
			
			GUI.EndGroup();


		}

		if(showMain)
		{
			GUI.DrawTexture(new Rect(0,-2,Screen.width,Screen.height+2),background);


			
			GUI.BeginGroup(new Rect(Screen.width-250,100,250,50),string.Empty,defaultGroupStyle);
			
			GUI.DrawTexture(new Rect(5,5,40,40),iconToShow);
			
			GUI.Label(new Rect(45,5,200,50),serverText,defaultStyle);
			
			
			GUI.EndGroup();
			
			//LoginBox	
			GUI.BeginGroup(new Rect(Screen.width/2 - 250,Screen.height/2 -200,500,350),string.Empty,defaultGroupStyle);
			
			GUI.Label(new Rect(25,25,400,200),"Login to Pinfall Exchange",defaultStyle);
			
			GUI.Label(new Rect(80,100,200,30),"Email",defaultStyle);
			// Both panels register the control name usernamebox, and FocusControl below looks the
			// field up by that name.
			GUI.SetNextControlName("usernamebox");
			userName = GUI.TextField(new Rect(180,105,225,30),userName,25,defaultTextFieldStyle);			
			
			GUI.Label(new Rect(80,150,200,30),"Password",defaultStyle);
			GUI.SetNextControlName("passwordbox");
			password = GUI.TextField(new Rect(180,155,225,30),password,25,defaultTextFieldStyle);
			
			GUI.Label(new Rect(80,220,200,30),statusText,errorStyle);
			
			GUI.Label(new Rect(25,300,400,30),"Login",defaultStyle);
			GUI.DrawTexture(new Rect(75,298,45,45),ouya_o);
			
			GUI.Label(new Rect(175,300,400,30),yLabel,defaultStyle);
			GUI.DrawTexture(new Rect(250,298,45,45),ouya_y);
			
			GUI.Label(new Rect(325,300,400,30),"Play offline",defaultStyle);
			GUI.DrawTexture(new Rect(435,298,45,45),ouya_u);
			
			GUI.EndGroup();
			
			GUI.BeginGroup(new Rect(100,100,250,60),string.Empty,defaultGroupStyle);
			
			GUI.DrawTexture(new Rect(10,10,45,45),ouya_dpad);
			
			GUI.Label(new Rect(60,10,300,60),"to select textfields",defaultStyle);
			
			GUI.EndGroup();
			
			// Focus requests come after the named fields are registered in this pass; if both
			// flags are set, the username box is requested last.
			if(setToPassBox)
			{
				GUI.FocusControl("passwordbox");
			}
			
			if(setToUserBox)
			{
				GUI.FocusControl("usernamebox");
			}
			
		}
		
		if(showConnecting)
		{
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height+720),loadingbg);
			
			GUI.BeginGroup(new Rect(100,100,500,50),string.Empty);
			
			// streamIcon raises at most one of these flags at a time, so the four textures take
			// turns in the same spot for 0.1 seconds each.
			if(showStreamIcon1)GUI.DrawTexture(new Rect(-2,8,32,32),stream_1);
			if(showStreamIcon2)GUI.DrawTexture(new Rect(-2,8,32,32),stream_2);
			if(showStreamIcon3)GUI.DrawTexture(new Rect(-2,8,32,32),stream_3);
			if(showStreamIcon4)GUI.DrawTexture(new Rect(-2,8,32,32),stream_4);
			
			GUI.Label(new Rect(35,5,500,35),connectText,defaultStyle);
			
			GUI.EndGroup();
			
		}

		if(showNotific)
		{

			GUI.DrawTexture(new Rect(0,-2,Screen.width,Screen.height+2),background);

			GUI.BeginGroup(new Rect(Screen.width/2 - 250,Screen.height/2 -200,500,350),string.Empty,defaultGroupStyle);
			
			GUI.Label(new Rect(25,50,400,200),"This will open an external browser window in 10 sec.",defaultStyle);
			GUI.Label(new Rect(25,160,400,200),"After registering your game will resume automatically.",defaultStyle);

			GUI.EndGroup();

		}

		
	}
	
	void playClick()
	{
		// audio is the legacy shortcut to this GameObject's AudioSource; PlayOneShot plays the
		// click at half volume without stopping other clips.
		audio.PlayOneShot(click, 0.5F);
	}
	
	/// <summary>
	/// One 0.4-second cycle: each of the four icons shows for 0.1 seconds, then gotoEnum is set
	/// again so that Update can start the next cycle while the overlay is up.
	/// </summary>
	IEnumerator streamIcon ()
	{
		gotoEnum = false;
		
		showStreamIcon1 = true;
		
		yield return new WaitForSeconds(0.1f);
		
		showStreamIcon1 = false;
		showStreamIcon2 = true;
		
		yield return new WaitForSeconds(0.1f);
		
		showStreamIcon2 = false;
		showStreamIcon3 = true;
		
		yield return new WaitForSeconds(0.1f);
		
		showStreamIcon3 = false;
		showStreamIcon4 = true;
		
		yield return new WaitForSeconds(0.1f);
		
		showStreamIcon4 = false;
		
		gotoEnum = true;
	}

	/// <summary>
	/// The 10-second wait matches the notice text; the notice is hidden just before the
	/// registration page opens in an external browser.
	/// </summary>
	IEnumerator notific ()
	{
		yield return new WaitForSeconds(10f);
		showNotific = false;
		Application.OpenURL("http://exchange.bowling.example/accounts/register.php");
	}
	
}
