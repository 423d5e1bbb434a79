/*
 * Passes every drag on this object to the scene navigation controller's current location so it can
 * move the view; drag begin and end do nothing.
 */
using UnityEngine;
using ZenraNia;
using UnityEngine.EventSystems;

public class FullVersionScrollNavigation : MonoBehaviour,
	IBeginDragHandler, IDragHandler, IEndDragHandler
{

	void IBeginDragHandler.OnBeginDrag(PointerEventData eventData)
	{
	}
 
	void IDragHandler.OnDrag(PointerEventData eventData)
	{
		Singleton<SceneNavigationController>.instance.actualLocation.MoveOnDrag(eventData);
	}

	void IEndDragHandler.OnEndDrag(PointerEventData eventData)
	{
	}


}
