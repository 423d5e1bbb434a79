/*
 * Starting a drag here takes a pooled interactable, the first one or, with shouldGetLastChild, the
 * last. It moves the item into the current location with physics on and hands the touch over, so
 * the drag continues on the item.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using ZenraNia;

public class GetInteractableFromPoolOnTouch : MonoBehaviour,
	IBeginDragHandler, IDragHandler
{
	public InteractablesPool pool;

	public bool shouldGetLastChild;

	/// <summary>
	/// Kept empty because Unity sends drag begin only to objects that also handle drag.
	/// </summary>
	void IDragHandler.OnDrag(PointerEventData eventData) {}

	void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
	{
		if (pool.GetIfInteractableIsAvailableOnPool())
		{
			int index = 0;
			if (shouldGetLastChild)
			{
				index = pool.GetPoolChildCount() - 1;
			}
			Interactable item = pool.GetFromPool(index);
			item.gameObject.SetActive(true);
			item.transform.SetParent(SceneNavigationController.instance.actualLocation.interactablesGroup);
			item.interactableRigidbody.isKinematic = false;
			item.surfaceCollider.isTrigger = false;
			item.SetBusy(false);
			Interactable.TransferTouch(eventData, item.gameObject);
		}
	}
}
