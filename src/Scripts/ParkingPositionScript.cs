/*
 * Marks a mid-route passenger stop using the same fill-to-park method as FinalPositionScript. When
 * parking starts, the buses snap to this marker and freeze, the parking camera turns on and the
 * open-gate button appears. Pressing that button walks the first character. When
 * PassengerEndPosition raises PassengerCount to 1, the main camera and bus physics come back,
 * FinalPosition is enabled and this stop destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingPositionScript : MonoBehaviour {
	
	private bool isInParkingPosition;
	private bool isReadyTostartParking;
	public Image parkingImage;
	public GameObject MainCamera;
	public GameObject ParkingCamera;
	public GameObject[] Buses;
	public GameObject OpenGateButton;
	public static int PassengerCount;
	private bool isPassengerIsInTheBus;
	public GameObject FinalPosition;
	// Use this for initialization
	void Start () {
		GameObject cars =  GameObject.Find("Cars");
		for(int i= 0; i<4; i++){
			Buses[i] = cars.transform.GetChild(i).gameObject;
		}
		// PassengerCount is static, so it is reset here on each scene load.
		PassengerCount = 0;
		isPassengerIsInTheBus = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(isInParkingPosition && parkingImage.fillAmount < 1 && !isReadyTostartParking){
			parkingImage.fillAmount += Time.deltaTime;
		} else if(isInParkingPosition && !isReadyTostartParking){
			ActivateParking();
		}
		
		// The latch and the Destroy below make sure DriveBusAgain runs only once.
		if(PassengerCount == 1 && !isPassengerIsInTheBus){
			DriveBusAgain();
		}
	}
	
	void DriveBusAgain(){
		isPassengerIsInTheBus = true;
		MainCamera.SetActive(true);
		ParkingCamera.SetActive(false);
		foreach(GameObject bus in Buses){
			bus.GetComponent<Rigidbody>().isKinematic = false;
		}
		FinalPosition.SetActive(true);
		// Destroying this object also removes its trigger, so parking here cannot start again.
		GameObject.Destroy(this.gameObject);
	}
	
	private void ActivateParking(){
		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;
		
		foreach(GameObject bus in Buses){
			// Only x and z come from the marker, so each bus keeps its own height.
			bus.transform.position = new Vector3(this.transform.position.x, bus.transform.position.y,this.transform.position.z);
			bus.transform.rotation = this.transform.rotation;
			bus.GetComponent<Rigidbody>().isKinematic = true;
		}
		
		MainCamera.SetActive(false);
		ParkingCamera.SetActive(true);
		OpenGateButton.SetActive(true);
		this.transform.GetChild(0).gameObject.SetActive(false);
		this.transform.FindChild("arrow").gameObject.SetActive(false);
		
	}

	/// <summary>
	/// Unlike the final stop, no timer calls this; the open-gate button must be pressed.
	/// </summary>
	public void DoorOpenButtonClicked(){
		GameObject characters = this.transform.FindChild("Characters").gameObject;

		characters.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled=true;
		characters.transform.GetChild(0).GetComponent<Animator>().SetBool("walk",true);
		OpenGateButton.SetActive(false);
	}
	void OnTriggerEnter(Collider other){
		if(other.tag.Equals("Player")){
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive(true);
		}
	}
	void OnTriggerExit(Collider other){
		if(other.tag.Equals("Player")){
			isInParkingPosition = false;
			parkingImage.fillAmount = 0;
			parkingImage.gameObject.SetActive(false);
		}
	}
}
