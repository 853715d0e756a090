using UnityEngine;

public class PassengerEndPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if(other.tag.Equals("passengers")){
			// The passenger is deactivated on entry, so each one is counted once.
			ParkingPositionScript.PassengerCount++;
			other.gameObject.SetActive(false);
		}
	}
}
