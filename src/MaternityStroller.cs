/*
 * While the stroller is held, its storage collider and the stored item's touch detector are
 * disabled, and the item is drawn on the top layer. OnTouchWillEnd restores both.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class MaternityStroller : TouchEvent {
	public MaternityStrollerStorage newbornStorage;

	public override bool OnTouchStarted(PointerEventData eventData=null) {
		newbornStorage.SetViewOnTopLayer();
		newbornStorage.DisableStorage();
		return false;
	}
	public override bool OnDrag (PointerEventData eventData=null) {
		return false;
	}
	public override bool OnTouchWillEnd(PointerEventData eventData=null) {
		newbornStorage.SetViewOnOldLayer();
		newbornStorage.EnableStorage();
		return false;
	}
}
