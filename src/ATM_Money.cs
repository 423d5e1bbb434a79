using UnityEngine;
using UnityEngine.EventSystems;
using ZenraNia;

public class ATM_Money : TouchEvent
{
	[HideInInspector] public bool isOnAtm;
	public ATM atm;

	public override bool OnTouchStarted(PointerEventData eventData = null)
	{
		if (isOnAtm)
		{
			// The first touch takes the bill out of the ATM, frees it for the next tap and shows the
			// empty view when it was the last one.
			transform.SetParent(Singleton<SceneNavigationController>.instance.actualLocation.interactablesGroup);
			atm.OnBillRemoved();
			atm.UpdateView();
			isOnAtm = false;
		}

		// The touch goes on to the Interactable, so the bill is dragged by the same finger.
		return false;
	}
}
