using UnityEngine;
using UnityEngine.EventSystems;
using ZenraNia;

/// <summary>
/// A tap moves the camera to the target location; an elevator button also closes the doors and
/// selects the target's floor.
/// </summary>
public class NavigationButton : MonoBehaviour, IPointerClickHandler
{
	public LocationNavigationController targetLocation;

	public void OnPointerClick(PointerEventData eventData)
	{
		// A tap for the location already shown would close the elevator doors with no move to open
		// them again.
		if (targetLocation == Singleton<SceneNavigationController>.instance.actualLocation)
			return;

		LocationChangeElevatorDoors elevatorDoors = GetComponent<LocationChangeElevatorDoors>();
		if (elevatorDoors != null)
		{
			elevatorDoors.elevatorController.CloseDoors();
			// Set before the move, because ElevatorController reads it when the move starts.
			ElevatorController.selectedFloorNum = targetLocation.GetComponent<ElevatorController>().floorNum;
		}

		Singleton<SceneNavigationController>.instance.MoveToLocation(targetLocation);
	}
}
