/*
 * Adds or removes a lock on a LogicLockerCollider from storage events. With addLockOnStored true,
 * storing adds a lock and releasing removes it; with it false, the reverse. Awake adds an initial
 * lock when addLockOnAwake is set.
 */
using UnityEngine;

public class AddLogicLockerOnStorageEvent : MonoBehaviour, IStorageEvent {

	#region properties
	public LogicLockerCollider logicLockerCollider;

	public bool addLockOnStored;

	public bool addLockOnAwake = true;
	#endregion

	#region interface
	/// <summary>
	/// isStart is ignored, so stores made at startup also change the lock.
	/// </summary>
	void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart)
	{
		if (addLockOnStored)
		{
			logicLockerCollider.AddLock();
		}
		else
		{
			logicLockerCollider.RemoveLock();
		}
	}

	void IStorageEvent.OnReleasedInteractable(Interactable interactable)
	{
		if (addLockOnStored)
		{
			logicLockerCollider.RemoveLock();
		}
		else
		{
			logicLockerCollider.AddLock();
		}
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
