/*
 * Sets onebowling.goCrashCam when an object tagged "ball" enters this trigger.
 */
using UnityEngine;

public class tocrashcamcollider : MonoBehaviour {
	void OnTriggerEnter(Collider obj){
		if(obj.gameObject.tag == "ball"){
			onebowling.goCrashCam=true;
		}
	}
}
