using System;
using UnityEngine;
using DG.Tweening;
using ZenraNia;

/// <summary>
/// Owns the current location and moves the camera between locations, telling listeners when a
/// move starts and ends.
/// </summary>
public class SceneNavigationController : Singleton<SceneNavigationController>
{
	public Transform cameraTransform;

	public LocationNavigationController actualLocation { get; private set; }

	/// <summary>
	/// Raised with the duration of the camera move, after the new location became the actual one.
	/// </summary>
	public Action<float> navigationMovementStarted;
	public Action navigationMovementEnded;

	private bool isMoving;

	#region Public API

	/// <summary>
	/// The camera is placed without a tween and without killing the tweens already on it, so the
	/// introduction's camera path still runs to its end.
	/// </summary>
	public void ShowStartingLocation(LocationNavigationController location)
	{
		actualLocation = location;
		ShowLocationAndVisibleLocations(location);

		cameraTransform.localPosition = location.locationCameraPosition;
		cameraTransform.localRotation = Quaternion.Euler(location.locationCameraRotation);
	}

	public void ActualLocationEntered()
	{
		actualLocation.EnterLocation();
		if (navigationMovementEnded != null) navigationMovementEnded();
	}

	/// <summary>
	/// Locations that cannot be seen from the new one hide themselves when the move ends.
	/// </summary>
	public void MoveToLocation(LocationNavigationController location)
	{
		if (isMoving || location == actualLocation)
			return;

		isMoving = true;
		float duration = 1f;

		actualLocation.ExitLocation();
		ShowLocationAndVisibleLocations(location);
		actualLocation = location;
		if (navigationMovementStarted != null) navigationMovementStarted(duration);

		cameraTransform.DOLocalMove(location.locationCameraPosition, duration).SetEase(Ease.InOutQuad);
		cameraTransform.DOLocalRotate(location.locationCameraRotation, duration).SetEase(Ease.InOutQuad).OnComplete(() => {
			isMoving = false;
			ActualLocationEntered();
		});
	}

	public void GoBack()
	{
		// The back target is a NavigationButton, so an elevator back button still closes its doors.
		actualLocation.backLocationNavigationButton.OnPointerClick(null);
	}

	#endregion

	private void ShowLocationAndVisibleLocations(LocationNavigationController location)
	{
		location.SetLocationVisible();
		foreach (LocationNavigationController visibleLocation in location.visibleLocations)
		{
			visibleLocation.SetLocationVisible();
		}
	}
}
