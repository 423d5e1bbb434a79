/*
 * Touching opens the lid by rotating it to -90 degrees on X in 0.2 s, and ending the touch rotates
 * it back to zero. Both handlers return false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using DG.Tweening;

public class Laptop : TouchEvent {

	public Transform laptopLid;

	public override bool OnTouchStarted(PointerEventData eventData=null)
	{
		laptopLid.DOLocalRotate(new Vector3(-90f, 0f, 0f), 0.2f);
		return false;
	}

	public override bool OnTouchEnded(PointerEventData eventData=null)
	{
		laptopLid.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.2f);
		return false;
	}
}
