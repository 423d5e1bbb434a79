/*
 * Coordinates an elevator's stretcher slot with its two character spots and two wheelchair
 * storages by toggling locks. Storing a stretcher does four things: it disables both character
 * receivers and wheelchair storages, registers any character on the stretcher's captor with
 * ElevatorContent, removes the optional front locks, and locks every LogicLockerCollider under the
 * stretcher. Releasing the stretcher reverses each of these steps. CharacterCaptured and
 * CharacterReleased are called by the character receivers and lock the stretcher slot while a
 * character is on a spot.
 */
using UnityEngine;

public class ElevatorStretcherStorage : MonoBehaviour, IStorageEvent {
    #region >========= UNITY INSPECTOR REFERENCES =========<
    public ElevatorContent elevatorContent;
    public ElevatorCharacterReceiver leftElevatorCharacterReceiver;
    public ElevatorCharacterReceiver rightElevatorCharacterReceiver;
    public ElevatorWheelchairStorage leftElevatorWheelchairStorage;
    public ElevatorWheelchairStorage rightElevatorWheelchairStorage;
    public LogicLockerCollider elevatorStretcherStorageLogicLocker;
    [Space(12)]
    [Header("Front Logic Lockers")]
    public LogicLockerCollider frontLeftWheelStorageLogicLocker;
    public LogicLockerCollider frontRightWheelStorageLogicLocker;
    public LogicLockerCollider frontLeftCharacterReceiverLogicLocker;
    public LogicLockerCollider frontRightCharacterReceiverLogicLocker;
    #endregion
    #region >========= CORE METHODS[PUBLIC] =========<
    public void CharacterCaptured() {
        elevatorStretcherStorageLogicLocker.AddLock();
    }
    public void CharacterReleased() {
        elevatorStretcherStorageLogicLocker.RemoveLock();
    }
    void IStorageEvent.OnReleasedInteractable(Interactable interactable) {
        leftElevatorCharacterReceiver.EnableCharacterReceiver();
        rightElevatorCharacterReceiver.EnableCharacterReceiver();
        leftElevatorWheelchairStorage.EnableStorage();
        rightElevatorWheelchairStorage.EnableStorage();
        // Only a captor holding a character is reported, so an empty stretcher leaves the rider
        // list unchanged.
        var characterCaptor = interactable.GetComponentInChildren<CharacterCaptor>();
        if (characterCaptor != null && characterCaptor.characterCaptured != null) {
            elevatorContent.OnCharacterReleased(characterCaptor.characterCaptured.character);
        }

        // Null front lockers are skipped; the ones that are set get locked here and unlocked when
        // a stretcher is stored.
        if (frontLeftWheelStorageLogicLocker != null) {
            frontLeftWheelStorageLogicLocker.AddLock();
        }
        if (frontRightWheelStorageLogicLocker != null) {
            frontRightWheelStorageLogicLocker.AddLock();
        }
        if (frontLeftCharacterReceiverLogicLocker != null) {
            frontLeftCharacterReceiverLogicLocker.AddLock();
        }
        if (frontRightCharacterReceiverLogicLocker != null) {
            frontRightCharacterReceiverLogicLocker.AddLock();
        }

        // Unlocks every locker under the released stretcher, mirroring the AddLock loop in
        // OnStoredInteractable.
        var childrenLockers = interactable.GetComponentsInChildren<LogicLockerCollider>();
        foreach (var locker in childrenLockers) {
            locker.RemoveLock();
        }
    }
    /// <summary>
    /// isStart is never read, so a stretcher placed at start goes through the same steps as one
    /// stored later.
    /// </summary>
    void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart) {
        leftElevatorCharacterReceiver.DisableCharacterReceiver();
        rightElevatorCharacterReceiver.DisableCharacterReceiver();
        leftElevatorWheelchairStorage.DisableStorage();
        rightElevatorWheelchairStorage.DisableStorage();
        //----CAPTURE CHARACTER
        var characterCaptor = interactable.GetComponentInChildren<CharacterCaptor>();
        if (characterCaptor != null && characterCaptor.characterCaptured != null) {
            elevatorContent.OnCharacterCaptured(characterCaptor.characterCaptured.character);
        }
        if (frontLeftWheelStorageLogicLocker != null) {
            frontLeftWheelStorageLogicLocker.RemoveLock();
        }
        if (frontRightWheelStorageLogicLocker != null) {
            frontRightWheelStorageLogicLocker.RemoveLock();
        }
        if (frontLeftCharacterReceiverLogicLocker != null) {
            frontLeftCharacterReceiverLogicLocker.RemoveLock();
        }
        if (frontRightCharacterReceiverLogicLocker != null) {
            frontRightCharacterReceiverLogicLocker.RemoveLock();
        }

        // GetComponentsInChildren includes the stretcher object itself, so a locker on its root is
        // locked as well.
        var childrenLockers = interactable.GetComponentsInChildren<LogicLockerCollider>();
        foreach (var locker in childrenLockers) {
            locker.AddLock();
        }
    }
    #endregion
}
