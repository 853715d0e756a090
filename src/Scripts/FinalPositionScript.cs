/*
 * Marks the final drop-off spot. While the player's collider stays inside the trigger, a UI image
 * fills; once it is full, every bus snaps to this marker, is frozen, and the view switches to the
 * parking camera. After 1.5 seconds the characters appear and the first one walks along its
 * spline. When PassengerEndPositionFinalPosition raises the static PassengerCount to 1, the level
 * completes once.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalPositionScript : MonoBehaviour {

	private bool isInParkingPosition;
	private bool isReadyTostartParking;
	public Image parkingImage;
	public GameObject MainCamera;
	public GameObject ParkingCamera;
	public GameObject[] Buses;
	public static int PassengerCount;
	private bool isPassengerIsInTheBus;
	public GameObject Characters;
	// Use this for initialization
	void Start () {
		GameObject cars =  GameObject.Find("Cars");
		// Needs a "Cars" object with at least four children and a Buses array with at least four
		// slots.
		for(int i= 0; i<4; i++){
			Buses[i] = cars.transform.GetChild(i).gameObject;
		}
		PassengerCount = 0;
		isPassengerIsInTheBus = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update () {
		// fillAmount gains deltaTime each frame, so filling from 0 to 1 takes about one second
		// inside the trigger; leaving resets it in OnTriggerExit.
		if(isInParkingPosition && parkingImage.fillAmount < 1 && !isReadyTostartParking){
			parkingImage.fillAmount += Time.deltaTime;
		} else if(isInParkingPosition && !isReadyTostartParking){
			ActivateParking();
		}

		// isPassengerIsInTheBus latches, so ShowGameComplete runs only once while the count stays
		// at 1.
		if(PassengerCount == 1 && !isPassengerIsInTheBus){
			DriveBusAgain();
		}
	}

	void DriveBusAgain(){
		isPassengerIsInTheBus = true;
		FindObjectOfType<GameplayScript>().ShowGameComplete();
	}

	private void ActivateParking(){
		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;

		foreach(GameObject bus in Buses){
			// Only x and z come from this marker, so each bus keeps its own height.
			bus.transform.position = new Vector3(this.transform.position.x, bus.transform.position.y,this.transform.position.z);
			bus.transform.rotation = this.transform.rotation;
			bus.GetComponent<Rigidbody>().isKinematic = true;
		}

		MainCamera.SetActive(false);
		ParkingCamera.SetActive(true);
		this.transform.FindChild("arrow").gameObject.SetActive(false);
		this.transform.GetChild(0).gameObject.SetActive(false);

		Invoke("DoorOpenButtonClicked",1.5f);
	}
	
	public void DoorOpenButtonClicked(){
		Characters.SetActive(true);
		GameObject characters = this.transform.FindChild("Characters").gameObject;
		
		characters.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled=true;
		characters.transform.GetChild(0).GetComponent<Animator>().SetBool("walk",true);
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
