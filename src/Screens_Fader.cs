/*
 * Shows a splash screen that fades a child GUITexture in and then out, then loads the scene
 * numbered levelToLoad. Start finds the texture, posts a start-of-game log and runs FaderTimer.
 * FaderTimer switches the fade flags that Update reads each frame.
 */
using UnityEngine;
using System.Collections;

public class Screens_Fader : MonoBehaviour {
	
private GUITexture screen1;
private float _alpha;

private bool fadeIn;
private bool fadeOut;
private bool isFadedIn;
private bool isFadedOut;
public int levelToLoad;

// Use this for initialization
void Start () {
	
    screen1 = (GUITexture)gameObject.GetComponentInChildren( typeof( GUITexture ) );
	
	Screen.SetResolution(1280,720,true);
	
	uploadGameStart();
	
	StartCoroutine (FaderTimer());
	
}

void uploadGameStart(){
	string url="http://exchange.scores.example/kit/uploadGameStartLog.php";
				
	// The token joins the saved userId with fixed text and the local time. PlayerPrefs.GetInt
	// returns 0 when no id is saved.
	string tokenString = PlayerPrefs.GetInt("userId")+"+BOWLING+OUYA+"+System.DateTime.Now.ToString();
	
	WWWForm form = new WWWForm();
	form.AddField("token", tokenString);

	WWW www = new WWW(url, form);

	
	StartCoroutine(upload(www));
			
			
}


IEnumerator upload(WWW www) {

	yield return www;
	
	if (www.error == null){
	    byte[] data = www.bytes;
	    string responsestring = System.Text.Encoding.ASCII.GetString(data,0,data.Length);
	   
	}
}



// Update is called once per frame
void Update () 
{	
	if(fadeIn == true)
	{
		// Lerp with deltaTime closes a fraction of the remaining gap each frame, so alpha never
		// quite reaches 1. At 60 fps, 0.5 becomes about 0.508. The 0.98 threshold ends the fade.
		_alpha = Mathf.Lerp(_alpha, 1.0f, Time.deltaTime);
		
		screen1.color = new Color(0.5f,0.5f,0.5f,_alpha);
		
		if(_alpha > 0.98f)
		{
			fadeIn = false;
			isFadedIn = true;
		}
	}
	
	if(fadeOut == true)
	{
		_alpha = Mathf.Lerp(_alpha, 0.0f, Time.deltaTime);
		
		screen1.color = new Color(0.5f,0.5f,0.5f,_alpha);
		
		if(_alpha < 0.01f)
		{
			fadeOut = false;
			isFadedOut = true;
		}
	}
}

IEnumerator FaderTimer()
{
	fadeIn = true;
	
	yield return new WaitForSeconds(3.0f);
	
	fadeIn = false;
	fadeOut = true;
	
	yield return new WaitForSeconds(1f);
	
	Application.LoadLevel(levelToLoad);
}


}
