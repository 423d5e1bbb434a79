using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using ZenraNia;

/// <summary>
/// An item the player can press, drag and drop. While dragged it follows the pointer and tells the
/// receivers, captors, storages and character parts under the pointer that it enters, hovers and
/// leaves them; on the drop the first of them that takes it wins, else it falls free in the actual
/// location.
/// </summary>
public class Interactable : MonoBehaviour,
	IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	#region properties
	public GameObject view;
	public GameObject touchDetector;
	public Collider surfaceCollider;
	public Collider betweenInteractablesCollider;
	public InteractableType interactableType;
	public int onTopLayer;

	public Rigidbody interactableRigidbody { get; private set; }
	public StorableProperty storable { get; private set; }
	public WearableProperty wearable { get; private set; }
	public DisposableProperty disposable { get; private set; }
	public CharacterProperty character { get; private set; }
	public int oldLayer { get; private set; }

	public bool isBusy { get; private set; }

	private TouchEvent[] touchEvents;
	private CharacterInteraction[] characterInteractions;

	// Touch state
	private bool isTouched;
	private bool isTouchDragged;
	private bool isDragging;
	private Vector2 pointerPosition;

	// Edge scroll state
	private LocationNavigationController edgeScrollLocation;

	// What the item is over
	private List<ReceiverReaction> receiversOver = new List<ReceiverReaction>();
	private List<ReceiverReaction> receiversAccepting = new List<ReceiverReaction>();
	private CharacterCaptor captorOver;
	private ReceiverStorage storageOver;
	private CharacterProperty characterOver;
	private CharacterBodyPart bodyPartOver;
	private List<CharacterInteraction> interactionsAccepting = new List<CharacterInteraction>();
	private bool isCharacterLooking;
	#endregion

	#region BL
	public void SetBusy(bool busy)
	{
		isBusy = busy;
	}

	public static void SetViewLayer(GameObject view, int layer)
	{
		foreach (Transform viewPart in view.GetComponentsInChildren<Transform>(true))
		{
			viewPart.gameObject.layer = layer;
		}
	}

	/// <summary>
	/// Holds the item still at holder's origin (a captor's seat, a storage, a wearer's container),
	/// so it moves with the holder.
	/// </summary>
	internal void HoldAt(Transform holder)
	{
		transform.SetParent(holder);
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		if (interactableRigidbody != null)
		{
			interactableRigidbody.velocity = Vector3.zero;
			interactableRigidbody.isKinematic = true;
		}
	}

	/// <summary>
	/// Hands the running touch to target: it becomes the drag receiver and begins its drag.
	/// </summary>
	public static void TransferTouch(PointerEventData eventData, GameObject target)
	{
		eventData.pointerDrag = target;
		ExecuteEvents.Execute(target, eventData, ExecuteEvents.beginDragHandler);
	}
	#endregion

	#region interface
	void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
	{
		if (isBusy)
			return;

		isTouched = true;
		isTouchDragged = false;
		RunTouchEvents(touchEvent => touchEvent.OnTouchStarted(eventData));
	}

	/// <summary>
	/// Only a touch released without a drag ends here; a dragged one ends in OnEndDrag.
	/// </summary>
	void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
	{
		if (!isTouched)
			return;

		isTouched = false;
		if (isTouchDragged)
			return;

		RunTouchEvents(touchEvent => touchEvent.OnTouchWillEnd(eventData));
		RunTouchEvents(touchEvent => touchEvent.OnTouchEnded(eventData));
	}

	void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
	{
		if (isBusy)
			return;

		isDragging = true;
		isTouchDragged = true;
		pointerPosition = eventData.position;

		// Taken away from wherever it was held
		if (storable != null && storable.isStored)
		{
			storable.storage.ReleaseInteractable();
		}
		if (wearable != null && wearable.characterWearingThis != null)
		{
			wearable.ReleaseFromWearing();
		}
		if (character != null && character.characterCaptor != null)
		{
			character.characterCaptor.ReleaseCharacter();
		}

		SetViewLayer(view, onTopLayer);
		if (interactableRigidbody != null)
		{
			interactableRigidbody.isKinematic = true;
		}
	}

	void IDragHandler.OnDrag(PointerEventData eventData)
	{
		if (!isDragging || isBusy)
			return;

		pointerPosition = eventData.position;

		if (RunTouchEvents(touchEvent => touchEvent.OnDrag(eventData)))
			return;

		// The item's own colliders never count as what it is over.
		GameObject hitObject = eventData.pointerCurrentRaycast.gameObject;
		if (hitObject != null && GetIfIsPartOfItem(hitObject))
		{
			hitObject = null;
		}

		// Over nothing the raycast has no position to follow, so the item stays where it was.
		if (hitObject != null)
		{
			transform.position = eventData.pointerCurrentRaycast.worldPosition;
		}

		UpdateTargets(hitObject);
		DragOverTargets();
	}

	void IEndDragHandler.OnEndDrag(PointerEventData eventData)
	{
		if (!isDragging)
			return;

		isDragging = false;
		ExitFromScreenEdge();

		if (!RunTouchEvents(touchEvent => touchEvent.OnTouchWillEnd(eventData)))
		{
			SetViewLayer(view, oldLayer);
			Drop();
		}
		ForgetTargets();

		RunTouchEvents(touchEvent => touchEvent.OnTouchEnded(eventData));
	}
	#endregion

	#region drag
	/// <summary>
	/// Calls every TouchEvent of the item. @return True if one of them asks to stop the
	/// Interactable's own step.
	/// </summary>
	private bool RunTouchEvents(System.Func<TouchEvent, bool> touchEventCall)
	{
		bool isStopped = false;
		foreach (TouchEvent touchEvent in touchEvents)
		{
			if (touchEventCall(touchEvent))
			{
				isStopped = true;
			}
		}
		return isStopped;
	}

	/// <summary>
	/// Finds what hitObject offers and sends the exits for what the item left, then the entries
	/// for what it reached.
	/// </summary>
	private void UpdateTargets(GameObject hitObject)
	{
		// Receivers of the hit object and its parents
		List<ReceiverReaction> receivers = new List<ReceiverReaction>();
		if (hitObject != null)
		{
			receivers.AddRange(hitObject.GetComponentsInParent<ReceiverReaction>());
		}

		// A character is taken by the captor in the parents
		CharacterCaptor captor = null;
		if (hitObject != null && character != null)
		{
			captor = hitObject.GetComponentInParent<CharacterCaptor>();
		}

		// A storable goes to a free storage of its type in the parents
		storageOver = null;
		if (hitObject != null && storable != null)
		{
			storageOver = FindFreeStorage(hitObject);
		}

		// The part of a character under the pointer
		CharacterProperty targetCharacter = null;
		CharacterBodyPart targetBodyPart = CharacterBodyPart.None;
		if (hitObject != null)
		{
			FindCharacterPart(hitObject, out targetCharacter, out targetBodyPart);
		}

		// Exits
		foreach (ReceiverReaction receiver in receiversOver)
		{
			if (!receivers.Contains(receiver))
			{
				receiversAccepting.Remove(receiver);
				receiver.OnDragExit(this);
			}
		}
		if (captorOver != null && captorOver != captor)
		{
			captorOver.OnDragCharacterExit(this);
		}
		bool isCharacterPartChanged = targetCharacter != characterOver || targetBodyPart != bodyPartOver;
		if (isCharacterPartChanged)
		{
			ExitCharacter();
		}

		// Entries
		foreach (ReceiverReaction receiver in receivers)
		{
			if (!receiversOver.Contains(receiver) && receiver.CheckReactionConditions(this))
			{
				receiver.SetInteractableToReact(this);
				receiversAccepting.Add(receiver);
			}
		}
		receiversOver = receivers;
		captorOver = captor;
		if (isCharacterPartChanged && targetCharacter != null)
		{
			characterOver = targetCharacter;
			bodyPartOver = targetBodyPart;
			foreach (CharacterInteraction characterInteraction in characterInteractions)
			{
				if (characterInteraction.CheckReactionConditions(characterOver, bodyPartOver))
				{
					interactionsAccepting.Add(characterInteraction);
				}
			}
		}
	}

	/// <summary>
	/// The feedback of one drag event over what the item is over.
	/// </summary>
	private void DragOverTargets()
	{
		bool isCapturedByOtherReceiver = false;
		foreach (ReceiverReaction receiver in receiversOver)
		{
			if (receiver.OnDragOver(this, isCapturedByOtherReceiver))
			{
				isCapturedByOtherReceiver = true;
			}
		}

		if (captorOver != null)
		{
			captorOver.OnDragCharacterOver(this);
		}

		if (characterOver != null)
		{
			foreach (CharacterInteraction characterInteraction in interactionsAccepting)
			{
				characterInteraction.OnDragOverCharacter(characterOver, bodyPartOver, isCapturedByOtherReceiver);
			}

			if (GetIfCharacterShouldLook())
			{
				characterOver.stateController.SetState(CharacterState.Looking);
				isCharacterLooking = true;
			}
		}
	}

	/// <summary>
	/// The character looks when some interaction took its part and none of those asks it not to.
	/// </summary>
	private bool GetIfCharacterShouldLook()
	{
		if (interactionsAccepting.Count == 0 || characterOver.stateController == null)
			return false;

		foreach (CharacterInteraction characterInteraction in interactionsAccepting)
		{
			if (!characterInteraction.shouldCharacterLook)
				return false;
		}
		return true;
	}

	private void ExitCharacter()
	{
		if (characterOver != null)
		{
			foreach (CharacterInteraction characterInteraction in interactionsAccepting)
			{
				characterInteraction.OnDragExitCharacter(characterOver, bodyPartOver);
			}
			RestoreCharacterState();
		}

		interactionsAccepting.Clear();
		characterOver = null;
		bodyPartOver = CharacterBodyPart.None;
	}

	/// <summary>
	/// A character that looked at the item goes back to its stored state.
	/// </summary>
	private void RestoreCharacterState()
	{
		if (isCharacterLooking && characterOver != null && characterOver.stateController != null)
		{
			characterOver.stateController.SetState(characterOver.stateController.characterState);
		}
		isCharacterLooking = false;
	}

	/// <summary>
	/// After the drop nothing is over anything anymore; no exit is sent.
	/// </summary>
	private void ForgetTargets()
	{
		receiversOver.Clear();
		receiversAccepting.Clear();
		captorOver = null;
		storageOver = null;
		interactionsAccepting.Clear();
		characterOver = null;
		bodyPartOver = CharacterBodyPart.None;
		isCharacterLooking = false;
	}

	private bool GetIfIsPartOfItem(GameObject hitObject)
	{
		for (Transform part = hitObject.transform; part != null; part = part.parent)
		{
			if (part == transform)
				return true;
		}
		return false;
	}

	private ReceiverStorage FindFreeStorage(GameObject hitObject)
	{
		foreach (ReceiverStorage storage in hitObject.GetComponentsInParent<ReceiverStorage>())
		{
			if (storage.storageType == storable.storableType && storage.storedInteractable == null)
				return storage;
		}
		return null;
	}

	/// <summary>
	/// A CharacterBodyPartReceiver on the hit object gives the character and its part; a
	/// character's own touch detector is its whole body.
	/// </summary>
	private void FindCharacterPart(GameObject hitObject, out CharacterProperty targetCharacter, out CharacterBodyPart targetBodyPart)
	{
		targetCharacter = null;
		targetBodyPart = CharacterBodyPart.None;

		CharacterBodyPartReceiver bodyPartReceiver = hitObject.GetComponent<CharacterBodyPartReceiver>();
		if (bodyPartReceiver != null)
		{
			targetCharacter = bodyPartReceiver.character;
			targetBodyPart = bodyPartReceiver.bodyPart;
		}
		else
		{
			Interactable hitInteractable = hitObject.GetComponentInParent<Interactable>();
			if (hitInteractable != null && hitInteractable.character != null && hitInteractable.touchDetector == hitObject)
			{
				targetCharacter = hitInteractable.character;
				targetBodyPart = CharacterBodyPart.WholeBody;
			}
		}

		if (targetCharacter == null)
		{
			targetBodyPart = CharacterBodyPart.None;
		}
	}
	#endregion

	#region drop
	/// <summary>
	/// The first that takes the item wins: receivers, then its character interactions, then a
	/// captor (characters), then a storage (storables); else it falls free.
	/// </summary>
	private void Drop()
	{
		RestoreCharacterState();

		bool isDropTaken = false;
		foreach (ReceiverReaction receiver in receiversAccepting.ToArray())
		{
			if (!isDropTaken)
			{
				isDropTaken = receiver.OnDropOver(this);
			}
			else
			{
				receiver.OnDropWithoutReaction(this);
			}
		}

		if (!isDropTaken && characterOver != null)
		{
			// Every accepting interaction gets the drop, so each can end what its hover started.
			foreach (CharacterInteraction characterInteraction in interactionsAccepting.ToArray())
			{
				if (characterInteraction.OnDropOverCharacter(characterOver, bodyPartOver))
				{
					isDropTaken = true;
				}
			}
		}

		if (!isDropTaken && character != null && captorOver != null && captorOver.characterCaptured == null)
		{
			captorOver.CaptureCharacter(this, true);
			isDropTaken = true;
		}

		if (!isDropTaken && storable != null && storageOver != null && storageOver.storedInteractable == null)
		{
			storageOver.StoreInteractable(this, false);
			isDropTaken = true;
		}

		if (!isDropTaken)
		{
			DropInActualLocation();
		}
	}

	private void DropInActualLocation()
	{
		if (interactableRigidbody != null)
		{
			interactableRigidbody.isKinematic = false;
		}

		LocationNavigationController actualLocation = Singleton<SceneNavigationController>.instance.actualLocation;
		if (character != null)
		{
			// A character carried into another location leaves the one it was in.
			if (character.characterLocation != null && character.characterLocation != actualLocation)
			{
				character.characterLocation.RemoveCharacterFromLocation(character);
			}
			actualLocation.AddCharacterToLocation(character);
		}
		else
		{
			transform.SetParent(actualLocation.interactablesGroup);
		}
	}
	#endregion

	#region edge scroll
	/// <summary>
	/// Scrolls the actual location while the dragging pointer is in the outer tenth of the screen.
	/// </summary>
	private void UpdateEdgeScroll()
	{
		float direction = 0f;
		if (pointerPosition.x < Screen.width * 0.1f)
		{
			direction = -1f;
		}
		else if (pointerPosition.x > Screen.width * 0.9f)
		{
			direction = 1f;
		}

		if (direction != 0f)
		{
			if (edgeScrollLocation == null)
			{
				edgeScrollLocation = Singleton<SceneNavigationController>.instance.actualLocation;
			}
			edgeScrollLocation.InteractableIsOnScreenEdge(direction);
		}
		else
		{
			ExitFromScreenEdge();
		}
	}

	private void ExitFromScreenEdge()
	{
		if (edgeScrollLocation != null)
		{
			edgeScrollLocation.InteractableExitFromScreenEdge();
			edgeScrollLocation = null;
		}
	}
	#endregion

	#region mono
	void Awake()
	{
		interactableRigidbody = GetComponent<Rigidbody>();
		storable = GetComponent<StorableProperty>();
		wearable = GetComponent<WearableProperty>();
		disposable = GetComponent<DisposableProperty>();
		character = GetComponent<CharacterProperty>();
		oldLayer = view.layer;

		touchEvents = GetComponents<TouchEvent>();
		characterInteractions = GetComponents<CharacterInteraction>();
	}

	void Update()
	{
		if (isDragging)
		{
			UpdateEdgeScroll();
		}
	}
	#endregion
}
