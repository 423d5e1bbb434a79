/*
 * Holds a reference to an ElevatorController set in the Inspector and has no behavior of its own.
 */
using UnityEngine;

public class LocationChangeElevatorDoors : MonoBehaviour {

	public ElevatorController elevatorController;
}
