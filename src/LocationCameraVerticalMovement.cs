/*
 * Ties the scene camera's height to its horizontal position inside a location. The height is
 * recomputed whenever the LocationNavigationController on the same object raises cameraMoving, and
 * when OnLocationEntered is called.
 */
using UnityEngine;

public class LocationCameraVerticalMovement : MonoBehaviour {

	public float minCameraHorizontalPosition;
	public float verticalPositionOnMin;

	public float maxCameraHorizontalPosition;
	public float verticalPositionOnMax;

	private LocationNavigationController locationNavigationController;

	// Use this for initialization
	void Awake() {
		locationNavigationController = GetComponent<LocationNavigationController>();
		locationNavigationController.cameraMoving += SetVerticalPositionCamera;
	}
		
	public void OnLocationEntered() {
		SetVerticalPositionCamera();
	}

	private void SetVerticalPositionCamera() {
		Vector3 newCameraPosition = ZenraNia.Singleton<SceneNavigationController>.instance.cameraTransform.localPosition;
		if(newCameraPosition.x < minCameraHorizontalPosition) {
			newCameraPosition.y = verticalPositionOnMin;
		}
		else if(newCameraPosition.x > maxCameraHorizontalPosition) {
			newCameraPosition.y = verticalPositionOnMax;
		}
		else {
			float horizontalRange = maxCameraHorizontalPosition - minCameraHorizontalPosition;
			float verticalRange = verticalPositionOnMin - verticalPositionOnMax;
			// This is linear interpolation between the two heights. For example, with min x 0, max
			// x 4 and heights 2 and 1, an x of 1 gives y = 2 - (1 * 1 / 4) = 1.75. Outside the x
			// range, the height is held at the nearer end value.
			newCameraPosition.y = verticalPositionOnMin - ((newCameraPosition.x - minCameraHorizontalPosition) * verticalRange/horizontalRange);
		}

		ZenraNia.Singleton<SceneNavigationController>.instance.cameraTransform.localPosition = newCameraPosition;
	}
}
