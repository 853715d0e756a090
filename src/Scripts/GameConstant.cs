/*
 * Holds one static flag shared across scenes, starting false.
 */
using UnityEngine;

public class GameConstant : MonoBehaviour {

	public static bool soomlaInit = false;

}
