using UnityEngine;

/// <summary>
/// A wheelchair place inside the elevator; a stored wheelchair's rider travels with the elevator.
/// </summary>
public class ElevatorWheelchairStorage : MonoBehaviour, IStorageEvent {
	#region >========= UNITY INSPECTOR REFERENCES =========<
	public ElevatorContent elevatorContent;
	public LogicLockerCollider wheelchairStorageLogicLocker;
	#endregion
	#region >========= CORE METHODS[PUBLIC] =========<
	/// <summary>
	/// Enable removes a lock and disable adds one, so each call must be paired with the opposite
	/// one.
	/// </summary>
	public void EnableStorage() {
		wheelchairStorageLogicLocker.RemoveLock();
	}
	public void DisableStorage() {
		wheelchairStorageLogicLocker.AddLock();
	}
	public void CharacterCaptured() {
		// A character on the spot beside it blocks the storage until it is released.
		wheelchairStorageLogicLocker.AddLock();
	}
	public void CharacterReleased() {
		wheelchairStorageLogicLocker.RemoveLock();
	}
	void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart) {
		// Registers the wheelchair's rider so it changes floors with the elevator.
		var rider = GetRider(interactable);
		if (rider != null) {
			elevatorContent.OnCharacterCaptured(rider);
		}
	}
	void IStorageEvent.OnReleasedInteractable(Interactable interactable) {
		var rider = GetRider(interactable);
		if (rider != null) {
			elevatorContent.OnCharacterReleased(rider);
		}
	}
	#endregion
	#region >========= CORE METHODS[PRIVATE] =========<
	/// <summary>
	/// The character seated in the wheelchair's captor, or null.
	/// </summary>
	private CharacterProperty GetRider(Interactable wheelchair) {
		var characterCaptor = wheelchair.GetComponentInChildren<CharacterCaptor>();
		if (characterCaptor == null || characterCaptor.characterCaptured == null) {
			return null;
		}
		return characterCaptor.characterCaptured.character;
	}
	#endregion
}
