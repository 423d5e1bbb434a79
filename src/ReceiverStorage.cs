using UnityEngine;

/// <summary>
/// A place that holds one storable item of its type. Store and release notify IStorageEvent on
/// this GameObject and IStorableEvent on the item's.
/// </summary>
public class ReceiverStorage : MonoBehaviour
{
	public StorableType storageType;

	public Interactable storedInteractable { get; private set; }

	#region BL
	/// <summary>
	/// Called by the Interactable dropped on the storage, and by StorableProperty at Start
	/// (isStart true).
	/// </summary>
	internal void StoreInteractable(Interactable interactable, bool isStart)
	{
		storedInteractable = interactable;
		interactable.HoldAt(transform);
		interactable.storable.storage = this;

		foreach (IStorageEvent storageEvent in GetComponents<IStorageEvent>())
		{
			storageEvent.OnStoredInteractable(interactable, isStart);
		}
		foreach (IStorableEvent storableEvent in interactable.GetComponents<IStorableEvent>())
		{
			storableEvent.OnStored(this);
		}
	}

	/// <summary>
	/// Called by the stored Interactable when a drag takes it away. The item keeps its parent until
	/// it is dropped.
	/// </summary>
	internal void ReleaseInteractable()
	{
		Interactable interactable = storedInteractable;
		storedInteractable = null;
		interactable.storable.storage = null;

		foreach (IStorageEvent storageEvent in GetComponents<IStorageEvent>())
		{
			storageEvent.OnReleasedInteractable(interactable);
		}
		foreach (IStorableEvent storableEvent in interactable.GetComponents<IStorableEvent>())
		{
			storableEvent.OnReleased(this);
		}
	}
	#endregion
}
