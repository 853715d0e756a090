/*
 * Static values shared across scenes: a flag, and an environment number that starts at 1.
 */
using UnityEngine;

public static class GameConstants {
	public static bool animalPicked;
	public static int enviormentNo = 1;
}
