using UnityEngine;
using UnityEngine.UI;

public class LevelManagerScript : MonoBehaviour {

	GameObject LevelParent;
	public Text LevelText;
	// Use this for initialization
	void Start () {
		LevelParent = GameObject.Find("Levels");
		// Shows the level picked in level selection, defaulting to 1.
		int LevelNumber = PlayerPrefs.GetInt("CurrentLevel",1);
		LevelText.text = "Level "+LevelNumber;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
