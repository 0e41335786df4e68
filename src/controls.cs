/*
 * Shows a Continue prompt with the O button image five seconds after the scene starts, then loads
 * the level named by lvlToLoad once O is held.
 */
using UnityEngine;
using System.Collections;

public class controls : MonoBehaviour {
	
	public Texture2D ouya_o;
	public GUIStyle defaultStyle;
	/// <summary>
	/// Static, so one value is shared by every instance, and it is read only at the moment the
	/// level loads.
	/// </summary>
	public static string lvlToLoad;
	
	bool showContinue;
	
	// Use this for initialization
	void Start () {
    StartCoroutine(wait());
    }
	
	// Update is called once per frame
	void Update () {
	    if(showContinue && Input.GetButton("o"))
	    {
	     Application.LoadLevel(lvlToLoad);
	    }
	}
	
	void OnGUI()
	{
	    if(showContinue)
	    {
	     GUI.Label(new Rect(Screen.width-250, Screen.height-150, 105, 30),"Continue",  defaultStyle);
	     GUI.DrawTexture(new Rect(Screen.width-165, Screen.height-152, 45, 45), ouya_o);
	    }
	    
	}
	
	IEnumerator wait() {

        // This delay is the only thing that holds the prompt and the O input back.
        yield return new WaitForSeconds(5);

        showContinue = true;
        
    }
}
