using UnityEngine;

/// <summary>
/// An item that a ReceiverStorage of its type can hold.
/// </summary>
public class StorableProperty : MonoBehaviour
{
	public StorableType storableType;

	public bool isStored { get { return storage != null; } }

	/// <summary>
	/// The storage holding the item; set and cleared by ReceiverStorage.
	/// </summary>
	public ReceiverStorage storage { get; internal set; }

	#region mono
	/// <summary>
	/// An item placed inside a free storage of its type in the scene starts stored there.
	/// </summary>
	void Start()
	{
		if (isStored)
			return;

		ReceiverStorage parentStorage = transform.parent.GetComponentInParent<ReceiverStorage>();
		if (parentStorage != null && parentStorage.storageType == storableType && parentStorage.storedInteractable == null)
		{
			parentStorage.StoreInteractable(GetComponent<Interactable>(), true);
		}
	}
	#endregion
}
