/*
 * Keeps two storages exclusive. While something is stored here, otherStorage is deactivated; it is
 * shown again once the interactable is released.
 */
using UnityEngine;

public class AmbulanceToggleStorages : MonoBehaviour, IStorageEvent
{
    public ReceiverStorage otherStorage;

    void IStorageEvent.OnReleasedInteractable(Interactable interactable)
    {
        otherStorage.gameObject.SetActive(true);
    }

    void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart)
    {
        otherStorage.gameObject.SetActive(false);
    }
}
