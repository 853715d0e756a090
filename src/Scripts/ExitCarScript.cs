/*
 * Switches the game from driving to on-foot play and runs the end-of-level dance sequence.
 * ExitCarClicked shows the player and joystick, points the vehicle camera at the player, freezes
 * all four car bodies as kinematic and places the player at the spawn point that matches the
 * stored bus choice; CarKinematicFalse undoes that freeze. After the OK button a dance choice
 * appears one second later. Yes turns on both lights, starts the dance after one more second and
 * completes the level after 18 seconds. No completes it after 2 seconds, and both paths end in
 * GameplayScript.ShowGameComplete.
 */
using UnityEngine;
using EVP;

public class ExitCarScript : MonoBehaviour {
	
	public Transform playerPos1;
	public Transform playerPos2;
	public Transform playerPos3;
	public Transform playerPos4;
	
	public GameObject player;
	public GameObject joystick;
	public Rigidbody carKinematic1;
	public Rigidbody carKinematic2;
	public Rigidbody carKinematic3;
	public Rigidbody carKinematic4;
	public GameObject playerCom;
	public GameObject exitCarButton;
	public GameObject PlayerAnimator;
	public RuntimeAnimatorController DancerAnimator;
	public GameObject FakePoliceMan;
	
	public GameObject MyJoystick;
	public AudioSource GPsound;
	public AudioSource Dancesound;
	public GameObject DanceDialog;
	public GameObject BlueLight;
	public GameObject RedLight;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ExitCarClicked(){
		print("Exit Car button Clicked");
		player.SetActive(true);
		joystick.SetActive(true);
		exitCarButton.SetActive(false);
		FindObjectOfType<VehicleCameraController>().target = playerCom.transform;
		FindObjectOfType<GameplayScript>().HideGameButtons();
		carKinematic1.isKinematic = true;
		carKinematic2.isKinematic = true;
		carKinematic3.isKinematic = true;
		carKinematic4.isKinematic = true;
		// Defaults to bus 1 when nothing is stored; a value outside 1 to 4 leaves the player where
		// it was.
		int currentBus = PlayerPrefs.GetInt("SelectedBus",1);
		if(currentBus==1){
			player.transform.position = playerPos1.transform.position;
		} else if(currentBus==2){
			player.transform.position = playerPos2.transform.position;
		} else if(currentBus==3){
			player.transform.position = playerPos3.transform.position;
		} else if(currentBus==4){
			player.transform.position = playerPos4.transform.position;
		}
	}
	
	public void CarKinematicFalse(){
		carKinematic1.isKinematic = false;
		carKinematic2.isKinematic = false;
		carKinematic3.isKinematic = false;
		carKinematic4.isKinematic = false;
	}
	
	public void OkButtonclicked(){
		FindObjectOfType<ChallanPositionScript>().DialougeBoxFalse();
		GPsound.enabled = false;
		// Invoke finds the method by its name string, so renaming ShowDancingDialog leaves this
		// call doing nothing.
		Invoke("ShowDancingDialog",1f);
	}
	
	void ShowDancingDialog(){
		DanceDialog.SetActive(true);
	}
	
	public void DanceDialogYesButtonClicked(){
		// The 18-second completion timer starts before StartDance's one-second delay, so the dance
		// itself runs for about 17 seconds.
		InvokeGameCompleteAfterDance();
		DanceDialog.SetActive(false);
		Invoke("StartDance",1f);
	}
	public void DanceDialogNoButtonClicked(){
		InvokeGameCompleteWithoutDance();
		DanceDialog.SetActive(false);
	}
	void StartDance(){
		Dancesound.enabled = true;
		// Detaching the "Harry" child first keeps it active after PlayerAnimator is deactivated
		// below.
		PlayerAnimator.transform.FindChild("Harry").parent=null;
		FakePoliceMan.SetActive(true);
		FakePoliceMan.transform.position = PlayerAnimator.transform.position;
		PlayerAnimator.SetActive(false);
	}
	public void InvokeGameCompleteAfterDance(){
		BlueLight.SetActive(true);
		RedLight.SetActive(true);
		Invoke("Gamecomplete",18f);
	}
	
	public void InvokeGameCompleteWithoutDance(){
		Invoke("Gamecomplete",2f);
	}
	
	public void Gamecomplete(){
		FindObjectOfType<GameplayScript>().ShowGameComplete();
	}
}
