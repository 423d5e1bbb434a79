/*
 * Represents one navigable location. It owns the list of characters placed in it, scrolls the
 * shared scene camera horizontally within limits adjusted for screen aspect ratio, and turns its
 * own GameObject on or off as it becomes visible. Start subscribes to SceneNavigationController
 * movement events and hides the location after the first frame. Navigation later shows it again.
 * When a movement ends, it hides itself unless it is the current location or is listed in that
 * location's visibleLocations. Other components react through events such as cameraMoving and
 * locationEntered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZenraNia;  
using UnityEngine.UI;

public class LocationNavigationController : MonoBehaviour {
    

    [Header("Location Information")]
	public int locationId;
	public float locationCenter;

	[Header("Back Location Button")]
	public NavigationButton backLocationNavigationButton;
	public Transform transferCharacterBackGroup;

	[Space(8)]
	public bool allowScroll;
	public bool allowRotation;

	//navigation limits
	
	public float locationMinCameraDistance = -2f;
	public float locationMaxCameraDistance = 2f;
	//---------------------------------------

	[Space(12)]
	[Header("Camera Transform values on Location")]
	public Vector3 locationCameraPosition;
	public Vector3 locationCameraRotation;

	[Space(12)]
	[Header("Other Visible Locations")]
	public LocationNavigationController[] visibleLocations;

	//Character Management
	public List<CharacterProperty> locationCharacters { get; private set; }

	public Transform interactablesGroup { get; private set; }
	public float locationMaxScroll { get; private set; }
	public float locationMinScroll { get; private set; }

	public System.Action locationBecameVisible;
	public System.Action locationEntered;

	public System.Action locationBecameInvisible;
	public System.Action locationExited;

	public System.Action characterJoined;
	public System.Action characterLeft;

	public System.Action cameraMoving;

	//isVisible defines if the location is rendered or not
	private bool isVisible;
	private bool isWaitingToEdgeScroll;
	private bool isInteractableOnEdge;
	private Coroutine edgeScrollCoroutine;

    /// <summary>
    /// In the full version every location can be entered. Otherwise only locations listed in
    /// GameUIManager.freeLocations can.
    /// </summary>
    public bool CheckIfIsAllowedToEnter () {
		if(ZenraNia.Singleton<GameManager>.instance.appDefinition.isFullVersion)return true;

		for(int i=0; i<ZenraNia.Singleton<GameUIManager>.instance.freeLocations.Length; i++) {
			if(ZenraNia.Singleton<GameUIManager>.instance.freeLocations[i] == this) {
				return true;
			}
		}
		return false;
	}

	void Awake ()
	{
		interactablesGroup = transform.Find("Interactables");

		float widthAspectRatio = (float)Screen.width/Screen.height;


		// Both limits move by (ratio - 2.16) * 2.4, in opposite directions. At 16:9 (about 1.78)
		// that is about -0.92, so the defaults -2 and 2 widen to about -2.92 and 2.92. Screens
		// narrower than 2.16 scroll farther, and wider ones scroll less.
		locationMinScroll = locationMinCameraDistance - ((widthAspectRatio-2.16f) * -1.2f * 2);
		locationMaxScroll = locationMaxCameraDistance + ((widthAspectRatio-2.16f) * -1.2f * 2);

		locationCharacters = new List<CharacterProperty>();
	}
	
	/// <summary>
	/// isVisible is set true first so that SetLocationInvisible does not return early. The wait for
	/// end of frame keeps the location active for its first frame before it is hidden.
	/// </summary>
	IEnumerator Start () {
		isVisible = true;

        Singleton<SceneNavigationController>.instance.navigationMovementStarted += SceneNavigationMovementStarted;
		Singleton<SceneNavigationController>.instance.navigationMovementEnded += SceneNavigationMovementEnded;

		yield return new WaitForEndOfFrame();

		SetLocationInvisible();
	}

	public void MoveOnDrag(UnityEngine.EventSystems.PointerEventData eventData) {
        
        if (allowScroll) {
            // The drag is inverted and scaled, so a 100 pixel drag to the right moves the camera 1
            // unit left.
            float movementDelta = -(eventData.delta.x) * 0.01f;
			MoveCamera(movementDelta);
		}
		else if(allowRotation) {
		}	
	}

	/// <summary>
	/// The first call only starts a 0.5 s timer. Later calls scroll by dir * 0.1 each, but only
	/// after the timer sets isInteractableOnEdge, so a brief touch of the edge does not scroll.
	/// </summary>
	public void InteractableIsOnScreenEdge (float dir) {
        if (!isWaitingToEdgeScroll) {
			isWaitingToEdgeScroll = true;
			edgeScrollCoroutine = StartCoroutine(StartEdgeScroll());
		}
		else if(isInteractableOnEdge && allowScroll) {
			float movementDelta = dir * 0.1f;
			MoveCamera(movementDelta);
		}
		else if(isInteractableOnEdge && allowRotation) {
		}
	}

	public void InteractableExitFromScreenEdge () {
		// Resets all edge state, so the next edge contact restarts the 0.5 s delay.
		if(edgeScrollCoroutine != null)StopCoroutine(edgeScrollCoroutine);
		edgeScrollCoroutine = null;
		isInteractableOnEdge = false;
		isWaitingToEdgeScroll = false;
	}

	private void MoveCamera (float movementDelta) {
		Vector3 newCameraPosition = Singleton<SceneNavigationController>.instance.cameraTransform.localPosition;
		newCameraPosition.x += movementDelta;

		// Clamping to the aspect-adjusted limits keeps every camera move, from drags or edge
		// scroll, inside this location.
		newCameraPosition.x = Mathf.Clamp(newCameraPosition.x, locationMinScroll, locationMaxScroll);
		Singleton<SceneNavigationController>.instance.cameraTransform.localPosition = newCameraPosition;
		// Listeners are told after the new x is applied, so they read the new camera position.
		if(cameraMoving != null)cameraMoving();
	}

	private IEnumerator StartEdgeScroll() {
		yield return new WaitForSeconds(0.5f);
		isInteractableOnEdge = true;
	}

	public bool CheckIfCharacterIsInLocation (CharacterProperty character) {
		if(locationCharacters.Contains(character))return true;
		// Characters in visibleLocations count too, but only one level deep; their own visible
		// locations are not searched.
		foreach(LocationNavigationController location in visibleLocations) {
			if(location.locationCharacters.Contains(character))return true;
		}
		return false;
	}

	public void AddCharacterToLocation (CharacterProperty character, bool isCaptured=false) {
		// A captured character keeps its current parent and is only registered here.
		if(!isCaptured)character.transform.SetParent(transform);

		// The Contains check keeps the list free of duplicates when a character is added twice.
		if(!locationCharacters.Contains(character)) {
			locationCharacters.Add(character);
		}

		character.characterLocation = this;
	}

	public void RemoveCharacterFromLocation (CharacterProperty character, bool isCaptured=false) {

		locationCharacters.Remove(character);
		// characterLocation is cleared even if the character was not in this list.
		character.characterLocation = null;
	}

	public void EnterLocation () {
		if(locationEntered != null)locationEntered();
	}

	public void ExitLocation () {
		if(locationExited != null)locationExited();
	}

	public void SetLocationVisible () {
		// The guard makes repeat calls do nothing, so locationBecameVisible fires once per change.
		if(isVisible)return;

		isVisible = true;
		if(locationBecameVisible != null)locationBecameVisible();
        Debug.Log("2222222222222");
        gameObject.SetActive(true);
		// Characters are restored only after the GameObject is active again.
		foreach(CharacterProperty character in locationCharacters) {
			character.RestoreCharacterFromDock();
		}
	}

	public void SetLocationInvisible () {
		if(!isVisible)return;

		isVisible = false;
		if(locationBecameInvisible != null)locationBecameInvisible();
		gameObject.SetActive(false);

	}

	private void SceneNavigationMovementStarted (float transitionDuration) {
		Singleton<GameUIManager>.instance.backLocationButton.gameObject.SetActive(false);
	}

	private void SceneNavigationMovementEnded () {
		if(isVisible) {
			if(Singleton<SceneNavigationController>.instance.actualLocation != this) {
				bool isVisibleFromActual = false;
				// Checks whether the current location lists this one as visible; if it does not,
				// this location is hidden.
				foreach(LocationNavigationController location in Singleton<SceneNavigationController>.instance.actualLocation.visibleLocations) {
					if(location == this){ 
						isVisibleFromActual = true;
					}
				}
				if(!isVisibleFromActual)SetLocationInvisible();
			}

		}
	
		// The global back button reappears only when movement ends at this location and it has a
		// back navigation button set.
		if(Singleton<SceneNavigationController>.instance.actualLocation == this && backLocationNavigationButton != null) {
			Singleton<GameUIManager>.instance.backLocationButton.gameObject.SetActive(true);
		}
	}
}
