/*
 * Plays the crash clip whenever a ball-tagged collider enters this trigger.
 */
using UnityEngine;

public class crashsound : MonoBehaviour {
public AudioClip crash;

void OnTriggerEnter(Collider obj){
	if(obj.gameObject.tag == "ball"){	
		audio.PlayOneShot (crash);			
		}	
}
}
