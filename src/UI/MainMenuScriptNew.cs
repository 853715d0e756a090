/*
 * Main menu controller. It starts Unity Ads and shows the menu buttons, and it switches between
 * those buttons and the rate-us or exit dialogs. It also opens store pages. A launch counter kept
 * in prefs decides when the rate prompt appears.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class MainMenuScriptNew : MonoBehaviour {

	public GameObject MainMenuButtons;
	public GameObject RateUsDialog;

	public GameObject ExitDialog;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		RateUsDialog.SetActive(false);
		ExitDialog.SetActive(false);
		MainMenuButtons.SetActive(true);
		int showDialog = PlayerPrefs.GetInt("ShowRateDialog",1);
		int isAlreadyRated = PlayerPrefs.GetInt("AlreadyRated");
		// The counter starts at 1 and goes up on each Start, so the prompt shows on visits 3, 6, 9
		// and so on until AlreadyRated is set.
		if(isAlreadyRated==0 && showDialog%3 == 0){
			ShowRateDialog();
		}
		showDialog = showDialog+1;
		PlayerPrefs.SetInt("ShowRateDialog",showDialog);
	}

	public void PlayButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.LoadLevel("LevelSelection");

	}

	// Update is called once per frame
	void Update () {
		// Escape, which is the Android back button, opens the exit dialog.
		if(Input.GetKeyDown(KeyCode.Escape)){
			ShowExitDialog();
		}
	}

	public void ShowRateDialog(){
		RateUsDialog.SetActive(true);
		MainMenuButtons.SetActive(false);
	}
	
	public void LikeButtonClicked(){
		// Only Like sets AlreadyRated, which stops future prompts; Later only closes the dialog.
		PlayerPrefs.SetInt("AlreadyRated",1);
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		RateUsDialog.SetActive(false);
		MainMenuButtons.SetActive(true);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.patrolpolicegame");
		
	}
	public void LaterButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		RateUsDialog.SetActive(false);
		MainMenuButtons.SetActive(true);
	}
	public void ShowExitDialog(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// Shows a Unity Ads video when one is ready and otherwise the Google interstitial, before
		// the exit dialog appears.
		if(Advertisement.IsReady()){
			Advertisement.Show();
		} else{
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		MainMenuButtons.SetActive(false);
		ExitDialog.SetActive(true);
	}

	public void YesButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// Application.Quit only closes a built player; in the editor it has no effect.
		Application.Quit();
	}

	public void NoButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		MainMenuButtons.SetActive(true);
		ExitDialog.SetActive(false);
	}

	public void QuitButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		ShowExitDialog();
	}

	public void MoreAppsButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
	}

	

}
