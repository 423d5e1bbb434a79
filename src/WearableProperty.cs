using UnityEngine;

/// <summary>
/// An item worn on a character's head or face when dropped on that part.
/// </summary>
public class WearableProperty : CharacterInteraction {
	public CharacterBodyPart bodyPart;

	public CharacterProperty characterWearingThis { get; private set; }

	private IWearableEvents[] wearableEvents;

	#region >========= CORE METHODS[PUBLIC] =========<
	public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
		return characterWearingThis == null && receiverBodyPart == bodyPart && GetContainer(character, receiverBodyPart) != null;
	}
	public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
		if (receiverBodyPart != bodyPart) {
			return false;
		}
		var container = GetContainer(character, receiverBodyPart);
		if (container == null) {
			return false;
		}
		characterWearingThis = character;
		// Held still on the container, so it moves with the character.
		interactable.interactableRigidbody.velocity = Vector3.zero;
		interactable.interactableRigidbody.isKinematic = true;
		interactable.transform.SetParent(container);
		interactable.transform.localPosition = Vector3.zero;
		interactable.transform.localRotation = Quaternion.identity;
		for (int i = 0; i < wearableEvents.Length; i++) {
			wearableEvents[i].OnWearing(character);
		}
		return true;
	}
	/// <summary>
	/// Called by the Interactable when the worn item is dragged away; nothing happens if it is not
	/// worn.
	/// </summary>
	public void ReleaseFromWearing() {
		if (characterWearingThis == null) {
			return;
		}
		var character = characterWearingThis;
		characterWearingThis = null;
		for (int i = 0; i < wearableEvents.Length; i++) {
			wearableEvents[i].OnReleaseFromWearing(character);
		}
	}
	#endregion
	#region >========= CORE METHODS[PRIVATE] =========<
	/// <summary>
	/// Head items hang on the head container, face items on the mouth container; other parts have none.
	/// </summary>
	private Transform GetContainer(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
		if (receiverBodyPart == CharacterBodyPart.Head) {
			return character.containerHead;
		}
		if (receiverBodyPart == CharacterBodyPart.Face) {
			return character.containerMouth;
		}
		return null;
	}
	#endregion
	#region >========= UNITY METHODS[OVERRIDE] =========<
	public override void Awake() {
		base.Awake();
		wearableEvents = GetComponents<IWearableEvents>();
	}
	#endregion
}
