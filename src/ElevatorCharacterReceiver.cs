/*
 * Reacts to a character being placed on or taken off one elevator spot. Capture sets
 * isCharacterOnElevatorPlace, tells both storages a character arrived and removes the optional
 * front locks; release undoes each of these steps. EnableCharacterReceiver and
 * DisableCharacterReceiver remove or add a lock on this spot's own locker.
 * ElevatorStretcherStorage calls them when a stretcher is released or stored.
 */
using UnityEngine;

public class ElevatorCharacterReceiver : MonoBehaviour, ICharacterCaptorEvents {
    #region >========= UNITY INSPECTOR REFERENCES =========<
    public ElevatorStretcherStorage elevatorStretcherStorage;
    public ElevatorWheelchairStorage elevatorWheelchairStorage;
    public LogicLockerCollider characterReceiverLocker;
    [Space(12)]
    [Header("Frontal LogicLocks")]
    public LogicLockerCollider frontStretcherLogicLock;
    public LogicLockerCollider frontWheelchairStorageLogicLock;
    #endregion
    /// <summary>
    /// True between a capture and the next release on this spot.
    /// </summary>
    public bool isCharacterOnElevatorPlace { get; private set; }
    public void EnableCharacterReceiver() {
        characterReceiverLocker.RemoveLock();
    }
    public void DisableCharacterReceiver() {
        characterReceiverLocker.AddLock();
    }
    void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable) {

    }
    void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable) {

    }
    void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound) {
        isCharacterOnElevatorPlace = true;
        elevatorStretcherStorage.CharacterCaptured();
        elevatorWheelchairStorage.CharacterCaptured();
        // Front locks are optional, and null ones are skipped. Each removal here is paired with an
        // AddLock in OnCharacterReleased.
        if (frontStretcherLogicLock != null) {
            frontStretcherLogicLock.RemoveLock();
        }
        if (frontWheelchairStorageLogicLock != null) {
            frontWheelchairStorageLogicLock.RemoveLock();
        }
    }
    void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound) {
        isCharacterOnElevatorPlace = false;
        elevatorStretcherStorage.CharacterReleased();
        elevatorWheelchairStorage.CharacterReleased();
        if (frontStretcherLogicLock != null) {
            frontStretcherLogicLock.AddLock();
        }
        if (frontWheelchairStorageLogicLock != null) {
            frontWheelchairStorageLogicLock.AddLock();
        }
    }
}
