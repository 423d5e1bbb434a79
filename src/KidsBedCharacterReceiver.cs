/*
 * Receives character captor callbacks, but every handler body is empty, so captures, releases and
 * drags over it change no state.
 */
using UnityEngine;

public class KidsBedCharacterReceiver : MonoBehaviour, ICharacterCaptorEvents
{
    public GameObject screenMonitor;

    void ICharacterCaptorEvents.OnDragCharacterExit (Interactable interactable)
    {
    }

	void ICharacterCaptorEvents.OnDragCharacterOver (Interactable interactable)
    {
    }

    void ICharacterCaptorEvents.OnCharacterReleased (Interactable interactable, bool playSound)
    {
    }

    void ICharacterCaptorEvents.OnCharacterCaptured (Interactable interactable, bool playSound)
    {
    }
}
