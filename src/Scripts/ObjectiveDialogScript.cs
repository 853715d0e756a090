/*
 * Keeps the game buttons hidden while the level objective is shown, and starts play when OK is
 * pressed.
 */
using UnityEngine;

public class ObjectiveDialogScript : MonoBehaviour {

	public GameObject ObjectiveDialog;
	// Use this for initialization
	void Start () {
		FindObjectOfType<GameplayScript>().HideGameButtons();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ShowObjectiveDialog(){
		ObjectiveDialog.SetActive(true);
	}
	public void HideObjectiveDialog(){
		ObjectiveDialog.SetActive(false);
	}

	/// <summary>
	/// OK shows the controls, unpauses the vehicle bodies and sets isGameStarted, which starts the
	/// GameplayScript countdown.
	/// </summary>
	public void OkButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		FindObjectOfType<GameplayScript>().ShowGameButtons();
		FindObjectOfType<EVP.RigidbodyPause>().pause= false;
		GameplayScript.isGameStarted =true;
		HideObjectiveDialog();
	}
}
