/*
 * Runs a level's countdown and both of its end states. Start clears the static started and
 * complete flags and hides the game buttons. The timer runs only after another script sets
 * isGameStarted, and only while PauseMenuScript.isGamePaused is false. When it reaches zero,
 * ShowGameOver runs once; ShowGameComplete pays the reward and unlocks the next level. Both end
 * states set isGameComplete, freeze time, stop the gameplay sound and show an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameplayScript : MonoBehaviour {

	public GameObject[] GameButtons;
	public static bool isGameStarted;
	public static bool isGameComplete;
	public Text TimeText;
	public float LevelTime;
	private float currentTime;
	public GameObject GameCompleteDialog;
	public GameObject GameFailDialog;
	public Text RewardText;

	void Awake(){
		// Instantiates a prefab loaded by name from Resources before any Start runs.
		Instantiate(Resources.Load("Border Police Ready"));
	}

	// Use this for initialization
	void Start () {
		isGameStarted = false;
		isGameComplete = false;

		HideGameButtons();
		currentTime = LevelTime;
	}

	public void HideGameButtons(){
		foreach(GameObject g in GameButtons){
			g.SetActive(false);
		}
	}

	public void ShowGameButtons(){
		foreach(GameObject g in GameButtons){
			g.SetActive(true);
		}
		// Control mode defaults to 2. Mode 1 hides buttons 0 and 1, mode 2 hides button 2, and any
		// other value leaves all of them shown, so GameButtons needs at least three entries.
		int currentControl = PlayerPrefs.GetInt("Controls",2);
		if(currentControl==1){
			GameButtons[0].SetActive(false);
			GameButtons[1].SetActive(false);
		} else if(currentControl==2){
			GameButtons[2].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isGameStarted && currentTime >0 && !PauseMenuScript.isGamePaused){
			currentTime -= Time.deltaTime;
			TimeText.text = ToMinuteSeconds(currentTime);
		} else if (isGameStarted && !isGameComplete && currentTime<=0 && !PauseMenuScript.isGamePaused){
			ShowGameOver();
		}
	}

	public void ShowGameOver(){
		isGameComplete = true;
		HideGameButtons();
		GameFailDialog.SetActive(true);
		Time.timeScale = 0;
		GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();

		GameObject.Find("LevelFailsound").GetComponent<AudioSource>().Play();
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	
	public void ShowGameComplete(){
		int totalLevelnew = PlayerPrefs.GetInt("totalLevels",1);
		int currentLevelNum = PlayerPrefs.GetInt("CurrentLevel", 1);
		int coins = PlayerPrefs.GetInt("UserCash");
		// The reward scales with the level: level 3 pays 3000 coins.
		coins = coins + (1000 * currentLevelNum);
		RewardText.text = (1000 * currentLevelNum) + " coins";
		PlayerPrefs.SetInt("UserCash", coins);
		// Unlocks a level only when the highest unlocked level is beaten; replaying an earlier one
		// changes nothing.
		if(currentLevelNum == totalLevelnew){
			totalLevelnew =  totalLevelnew + 1; 
			PlayerPrefs.SetInt("totalLevels", totalLevelnew);
		}
		isGameComplete = true;
		HideGameButtons();
		GameCompleteDialog.SetActive(true);
		Time.timeScale = 0;
		GameObject.Find("GPSound").GetComponent<AudioSource>().Stop();
		// Requires an ExitCarScript in the scene.
		FindObjectOfType<ExitCarScript>().Dancesound.enabled = false;
		GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}
	
	private string ToMinuteSeconds(float time){
		// Both parts truncate the time: 75.8 s shows "1 : 15" and 65.2 s shows "1 : 05".
		int minutes = (int)time/60;
		int seconds = (int)time%60;
		if(seconds<10){
			return minutes + " : 0"+ seconds;
		}
		return minutes + " : "+seconds;
	}
}
