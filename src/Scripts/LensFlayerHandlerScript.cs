/*
 * Flashes two lens flares in turn like a police light bar. Blue blinks twice at 0.1 s steps and
 * pauses 0.2 s, then red does the same. Each coroutine starts the other, so the pattern repeats
 * about once a second.
 */
using System.Collections;
using UnityEngine;

public class LensFlayerHandlerScript : MonoBehaviour {

	public LensFlare car1BL;
	public LensFlare car1RL;
	// Use this for initialization
	void Start () {
		StartCoroutine(blueLight());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	IEnumerator blueLight(){
		car1BL.enabled = true;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled = false;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled = true;
		yield return new WaitForSeconds(0.1f);
		car1BL.enabled = false;
		yield return new WaitForSeconds(0.2f);
		// Handing off to the other coroutine keeps only one flasher running at a time.
		StartCoroutine(redLight());
	}
	IEnumerator redLight(){
		car1RL.enabled = true;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled = false;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled = true;
		yield return new WaitForSeconds(0.1f);
		car1RL.enabled = false;
		yield return new WaitForSeconds(0.2f);
		StartCoroutine(blueLight());
	}
}
