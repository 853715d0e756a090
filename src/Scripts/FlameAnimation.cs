/*
 * Loops a four-frame flame animation on a UI image. The image is shown, steps through flame1 to
 * flame4 with 0.03 seconds between frames, and is then hidden for one step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FlameAnimation : MonoBehaviour {

	public Sprite flame1;
	public Sprite flame2;
	public Sprite flame3;
	public Sprite flame4;
	private float time;
	public Image Flame;
	// Use this for initialization
	void Start () {
		// 30/1000 is 0.03 s; one cycle has five waits, about 0.15 s.
		time = 30f/1000;
		StartCoroutine(Flaming());
	}

	IEnumerator Flaming(){
		yield return new WaitForSeconds(time);
		Flame.enabled = true;
		Flame.sprite = flame1;
		yield return new WaitForSeconds(time);
		Flame.sprite = flame2;
		yield return new WaitForSeconds(time);
		Flame.sprite = flame3;
		yield return new WaitForSeconds(time);
		Flame.sprite = flame4;
		yield return new WaitForSeconds(time);
		Flame.enabled = false;
		// Each pass starts a new coroutine, so the loop runs until this object is disabled or
		// destroyed.
		StartCoroutine(Flaming());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
