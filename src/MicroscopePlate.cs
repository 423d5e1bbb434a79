/*
 * Plate number that MicroscopeStorage reads to choose which screen to light.
 */
using UnityEngine;

public class MicroscopePlate : MonoBehaviour {
	public int numPlate;
}
