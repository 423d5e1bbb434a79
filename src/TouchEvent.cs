using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Base of the touch reactions of an Interactable. The Interactable calls every TouchEvent of its
/// GameObject; a true return stops the Interactable's own step for that event.
/// </summary>
public abstract class TouchEvent : MonoBehaviour
{
	public virtual bool OnTouchStarted(PointerEventData eventData = null) { return false; }

	public virtual bool OnDrag(PointerEventData eventData = null) { return false; }

	public virtual bool OnTouchWillEnd(PointerEventData eventData = null) { return false; }

	public virtual bool OnTouchEnded(PointerEventData eventData = null) { return false; }
}
