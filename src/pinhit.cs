/*
 * Marks one bowling pin as knocked down when any collider leaves its trigger, then hides the pin
 * five seconds later. The flags are checked in order 1 to 10, and only the first true one decides
 * which static onebowling field is set; with none set, nothing happens.
 */
using UnityEngine;
using System.Collections;

public class pinhit: MonoBehaviour {
	public bool isPin1;
	public bool isPin2;
	public bool isPin3;
	public bool isPin4;
	public bool isPin5;

	public bool isPin6;
	public bool isPin7;
	public bool isPin8;
	public bool isPin9;
	public bool isPin10;

	public GameObject pin;

	void OnTriggerExit(Collider obj){
		if(isPin1){
			onebowling.isPin1Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin2){
			onebowling.isPin2Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin3){
			onebowling.isPin3Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin4){
			onebowling.isPin4Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin5){
			onebowling.isPin5Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin6){
			onebowling.isPin6Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin7){
			onebowling.isPin7Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin8){
			onebowling.isPin8Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin9){
			onebowling.isPin9Hit=true;
			StartCoroutine(dissappear());
		}else if(isPin10){
			onebowling.isPin10Hit=true;
			StartCoroutine(dissappear());
		}
	}

	/// <summary>
	/// Makes the pin kinematic, invisible and collider-less, so it stops moving and being hit. Each
	/// exit starts another run.
	/// </summary>
	IEnumerator dissappear(){
		yield return new WaitForSeconds(5.0f);
		pin.rigidbody.isKinematic = true;
		pin.gameObject.renderer.enabled = false;
		pin.GetComponent<CapsuleCollider>().enabled = false;
	}
}
