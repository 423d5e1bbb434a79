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
	/// <summary>
	/// Reached only for the part CheckReactionConditions accepted, so its container exists.
	/// </summary>
	public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
		characterWearingThis = character;
		interactable.HoldAt(GetContainer(character, receiverBodyPart));
		for (int i = 0; i < wearableEvents.Length; i++) {
			wearableEvents[i].OnWearing(character);
		}
		return true;
	}
	/// <summary>
	/// Called by the Interactable when the worn item is dragged away.
	/// </summary>
	internal void ReleaseFromWearing() {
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
