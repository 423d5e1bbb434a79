using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps spare items as its inactive children. Every change notifies IPoolReaction on this
/// GameObject.
/// </summary>
public class InteractablesPool : MonoBehaviour
{
	#region BL
	/// <summary>
	/// The item waits at the pool's origin, inactive, kinematic, as a trigger and busy.
	/// </summary>
	public void AddToPool(Interactable interactable)
	{
		interactable.transform.SetParent(transform);
		interactable.transform.localPosition = Vector3.zero;
		interactable.gameObject.SetActive(false);
		interactable.interactableRigidbody.isKinematic = true;
		interactable.surfaceCollider.isTrigger = true;
		interactable.SetBusy(true);

		foreach (IPoolReaction poolReaction in GetComponents<IPoolReaction>())
		{
			poolReaction.OnInteractableAddedToPool(interactable);
		}
	}

	/// <summary>
	/// Takes the item at index (among the pooled items) out of the pool, leaving it under the
	/// pool's parent; the caller places it and gives it back its physics and touch.
	/// </summary>
	public Interactable GetFromPool(int index)
	{
		Interactable interactable = GetPooledInteractables()[index];
		// Moved out first, so reactions already count the pool without it.
		interactable.transform.SetParent(transform.parent);

		foreach (IPoolReaction poolReaction in GetComponents<IPoolReaction>())
		{
			poolReaction.OnInteractableRemovedFromPool(interactable);
		}
		return interactable;
	}

	public bool GetIfInteractableIsAvailableOnPool()
	{
		return GetPoolChildCount() > 0;
	}

	public int GetPoolChildCount()
	{
		return GetPooledInteractables().Count;
	}

	/// <summary>
	/// The children holding an Interactable, in child order; other children (views) are not
	/// counted.
	/// </summary>
	private List<Interactable> GetPooledInteractables()
	{
		List<Interactable> interactables = new List<Interactable>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Interactable interactable = transform.GetChild(i).GetComponent<Interactable>();
			if (interactable != null)
			{
				interactables.Add(interactable);
			}
		}
		return interactables;
	}
	#endregion

	#region mono
	void Start()
	{
		foreach (Interactable interactable in GetPooledInteractables())
		{
			AddToPool(interactable);
		}
	}
	#endregion
}
