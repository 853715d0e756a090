/*
 * Buttons on the level-failed dialog; each one first resets timeScale, which ShowGameOver set to
 * 0.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameFailScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RestartButtonClicked(){
		Time.timeScale = 1;
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		// Reloads the current scene by its index.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void HomeButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		// Shows a Unity Ads video when one is ready and otherwise falls back to the Google
		// interstitial.
		if(Advertisement.IsReady()){
			Advertisement.Show();
		} else{
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		Application.LoadLevel("MainMenu");
	}

	
}
