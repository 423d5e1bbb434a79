/*
 * Returns this object's Interactable to the assigned pool once disposal finishes; the start of
 * disposal does nothing.
 */
using UnityEngine;

public class AddToPoolOnDisposeEvent : MonoBehaviour, IDisposableEvent {

#region properties

	public InteractablesPool pool;

#endregion

#region interface

	void IDisposableEvent.OnDisposeStart()
	{
		
	}

	void IDisposableEvent.OnDisposeEnd()
	{
		pool.AddToPool(GetComponent<Interactable>());
	}

#endregion
}
