/*
 * Folds a stretcher's wheels when it is stored here and unfolds them when it is released.
 * Interactables without StretcherWheels are left untouched.
 */
using UnityEngine;

public class AmbulanceStretcherStorage : MonoBehaviour, IStorageEvent
{
    void IStorageEvent.OnReleasedInteractable(Interactable interactable)
    {
        StretcherWheels stretcherWheels = interactable.GetComponent<StretcherWheels>();

        if (stretcherWheels != null)
        {
            stretcherWheels.UnfoldWheels();
        }
    }

    /// <summary>
    /// isStart is ignored, so wheels also fold for stores made at startup.
    /// </summary>
    void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart)
    {
        StretcherWheels stretcherWheels = interactable.GetComponent<StretcherWheels>();

        if (stretcherWheels != null)
        {
            stretcherWheels.FoldWheels();
        }
    }
}
