/*
 * Buttons on the level-complete dialog; both reset timeScale to 1 because ShowGameComplete pauses
 * the game at 0.
 */
using UnityEngine;

public class GameCompleteScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NextButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		// Advances the stored level first. From level 4 it stores 5 and loads "Level5"; from 20 it
		// stores 21 and returns to "MainMenu".
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel",1);
		currentLevel = currentLevel+1;
		PlayerPrefs.SetInt("CurrentLevel",currentLevel);
		if(currentLevel <= 20){
			Application.LoadLevel("Level"+currentLevel);
		} else{
			Application.LoadLevel("MainMenu");
		}
	}

	public void HomeButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel("MainMenu");
	}
}
