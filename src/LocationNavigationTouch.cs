/*
 * Forwards drags on a location's background to its LocationNavigationController so that dragging
 * scrolls the camera. Begin and end drag do nothing. Start logs a red message if the reference was
 * not assigned.
 */
using UnityEngine;
using UnityEngine.EventSystems;

// we will scroll the location by touching on the background of the location

public class LocationNavigationTouch : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public LocationNavigationController locationNavigationController;

	void IBeginDragHandler.OnBeginDrag(PointerEventData eventData) {
	}
	void IEndDragHandler.OnEndDrag(PointerEventData eventData) {
	}
	void IDragHandler.OnDrag(PointerEventData eventData) {
		locationNavigationController.MoveOnDrag(eventData);
	}

	void Start () {
		if(locationNavigationController == null) {
			Debug.Log("<color=red>Navigation Touch doesn't have LocationNavigationController reference</color>");
		}
	}
}
