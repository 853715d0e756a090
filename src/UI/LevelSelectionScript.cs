/*
 * Level picker for ten slots. Start reads the unlocked count, preselects the highest unlocked
 * level and stores it as CurrentLevel. It then unlocks the slots below that count and highlights
 * the selected one with its preview image. Clicks move the highlight and the stored level, and
 * Select loads bus selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionScript : MonoBehaviour {

	private GameObject[] locks; 
	private GameObject[] Hovers;
	private int selectedLevel;
	public Image LevelImg;
	public Sprite[] Images;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Hovers = new GameObject[10];
		locks = new GameObject[10];
		int totalLevel = PlayerPrefs.GetInt("totalLevels",1);
		// Indexes are 0-based here and 1-based in prefs: with totalLevels 3, index 2 is selected
		// and CurrentLevel is stored as 3.
		selectedLevel = totalLevel-1;
		PlayerPrefs.SetInt("CurrentLevel",selectedLevel+1);
		GameObject LocksObject = GameObject.Find("Locks");
		GameObject HoversObj = GameObject.Find("Hovers");
		// Needs "Locks" and "Hovers" objects with at least ten children each, and at least ten
		// Images.
		for(int i=0;i<10;i++){
			locks[i] = LocksObject.transform.GetChild(i).gameObject;
		}
		for(int i=0;i<10;i++){
			Hovers[i] = HoversObj.transform.GetChild(i).gameObject;
		}
		for(int i=0;i<10;i++){
			locks[i].SetActive(true);
		}
		for(int i=0;i<totalLevel;i++){
			locks[i].SetActive(false);
		}

		HideAllHovers();
		Hovers[selectedLevel].GetComponent<Image>().enabled = true;
		LevelImg.sprite = Images[selectedLevel];
	}

	void HideAllHovers(){
		for(int i=0; i< 10; i++){
			Hovers[i].GetComponent<Image>().enabled = false;
		}
	}

	public void LevelButtonClicked(int level){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		HideAllHovers();
		Hovers[level].GetComponent<Image>().enabled = true;
		// Turning the Animator off and on again restarts its animation for the new preview.
		LevelImg.gameObject.GetComponent<Animator>().enabled = false;
		LevelImg.gameObject.GetComponent<Animator>().enabled = true;
		LevelImg.sprite = Images[level];
		PlayerPrefs.SetInt("CurrentLevel",level+1);	
	}
	public void SelectButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		GameObject.Find("Loading").GetComponent<Image>().enabled = true;
		Application.LoadLevel("BusSelection");
	}
	// Update is called once per frame
	void Update () {
	
	}

	public void BackButtonClicked(){
		GameObject.Find("buttonclick").GetComponent<AudioSource>().Play();
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		Application.LoadLevel("MainMenu");
	}

}
