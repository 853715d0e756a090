/*
 * Shows DialougeBox when a collider tagged Player enters; DialougeBoxFalse hides it again.
 */
using UnityEngine;

public class ChallanPositionScript : MonoBehaviour {

	public GameObject DialougeBox;

	public void DialougeBoxFalse(){
		DialougeBox.SetActive(false);
	}

	void OnTriggerEnter(Collider other){
		if(other.tag.Equals("Player")){
			DialougeBox.SetActive(true);
		}
	}
}
