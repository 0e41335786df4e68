/*
 * Shows on screen which named input button is held. Update rewrites the message each frame a
 * button is down, and OnGUI draws it.
 */
using UnityEngine;

public class delete_this_before_final_build : MonoBehaviour {
	
	
	
	public GUIStyle style;
	/// <summary>
	/// Starting prompt, shown until any of the checked buttons is first held; the last message then
	/// stays after release.
	/// </summary>
	string notific = "Press an ouya button to checkup the controller inputs !";
	
	// Update is called once per frame
	void Update () {
	    
	    if(Input.GetButton("o"))
	    {
	     notific = "ouya O button is pressed";
	    }
	    
	    if(Input.GetButton("u"))
	    {
	     notific = "ouya U button is pressed";
	    }
	    
	    if(Input.GetButton("a"))
	    {
	     notific = "ouya A button is pressed";
	    }
	    
	     if(Input.GetButton("y"))
	    {
	     notific = "ouya Y button is pressed";
	    }
	    
	     if(Input.GetButton("dpadup"))
	    {
	     notific = "ouya DPADUP button is pressed";
	    }
	    
	     if(Input.GetButton("dpaddown"))
	    {
	     notific = "ouya DPADDOWN button is pressed";
	    }
	    
	     if(Input.GetButton("lefttrigger"))
	    {
	     notific = "ouya LT is pressed";
	    }
	    
	     // The checks run in order, so when several buttons are held the last match wins; for
	     // example, O and RT together show the RT message.
	     if(Input.GetButton("righttrigger"))
	    {
	     notific = "ouya RT is pressed";
	    }
	
	}
	
	void OnGUI()
	{
	 GUI.Label(new Rect(100, 100, 500, 30),notific,  style);
	}
	
	
	
}
