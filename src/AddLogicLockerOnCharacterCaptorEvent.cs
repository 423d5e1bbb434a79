/*
 * Adds or removes a lock on a LogicLockerCollider as a character captor captures and releases.
 * With addLockOnCapture true, capture locks and release unlocks. With it false the roles swap, so
 * if addLockOnAwake is also set the collider starts locked, capture unlocks it and release locks
 * it again. Drag events are ignored.
 */
using UnityEngine;

public class AddLogicLockerOnCharacterCaptorEvent : MonoBehaviour, ICharacterCaptorEvents 
{
	#region properties
	public LogicLockerCollider logicLockerCollider;
	
	public bool addLockOnCapture;

	public bool addLockOnAwake = true;
	#endregion
	
	#region interface
	void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound)
	{
		if (addLockOnCapture)
		{
			logicLockerCollider.AddLock();
		}
		else
		{
			logicLockerCollider.RemoveLock();	
		}
	}
	
	void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound)
	{
		if (addLockOnCapture)
		{
			logicLockerCollider.RemoveLock();
		}
		else
		{
			logicLockerCollider.AddLock();
		}
	}
	
	void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable)
	{
		
	}
	
	void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable)
	{
		
	}
	#endregion

	#region mono
	void Awake()
	{
		if (addLockOnAwake)
		{
			logicLockerCollider.AddLock();
		}
	}
	#endregion
}
