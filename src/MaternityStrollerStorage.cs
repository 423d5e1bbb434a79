/*
 * Tracks the one interactable stored in the stroller, replacing it on each store and clearing it
 * on release. It lets the stroller move that item's view between layers and toggle its touch
 * detector together with the storage collider. The item steps are skipped when nothing is stored,
 * but the collider is toggled in every case.
 */
using UnityEngine;

public class MaternityStrollerStorage : MonoBehaviour, IStorageEvent {

	public BoxCollider storageCollider;


	public Interactable storedInteractable { get; private set; }

	void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart) {
		storedInteractable = interactable;
	}

	void IStorageEvent.OnReleasedInteractable(Interactable interactable) {
		storedInteractable = null;
	}

	public void SetViewOnTopLayer () {
		if(storedInteractable != null) {
			Interactable.SetViewLayer(storedInteractable.view, storedInteractable.onTopLayer);
		}
	}

	public void SetViewOnOldLayer () {
		if(storedInteractable != null) {
			Interactable.SetViewLayer(storedInteractable.view, storedInteractable.oldLayer);
		}
	}

	public void EnableStorage () {
		if(storedInteractable != null) {
			storedInteractable.touchDetector.SetActive(true);
		}
		storageCollider.enabled = true;
	}

	public void DisableStorage () {
		if(storedInteractable != null) {
			storedInteractable.touchDetector.SetActive(false);
		}
		storageCollider.enabled = false;
	}
}
