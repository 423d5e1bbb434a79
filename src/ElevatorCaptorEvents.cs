/*
 * Forwards a character captor's capture and release callbacks to ElevatorContent with the
 * interactable's character, so the elevator's rider list follows them. Drag-over and drag-exit do
 * nothing, and playSound is not used.
 */
using UnityEngine;

public class ElevatorCaptorEvents : MonoBehaviour, ICharacterCaptorEvents {
    #region >========= UNITY INSPECTOR REFERENCES =========<
    public ElevatorContent elevatorContent;
    #endregion
    void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound) {
        elevatorContent.OnCharacterCaptured(interactable.character);
    }
    void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound) {
        elevatorContent.OnCharacterReleased(interactable.character);
    }
    void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable) {

    }
    void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable) {

    }
}
