using UnityEngine;

/// <summary>
/// A container of drink that a person drinks from while it is held at the face.
/// </summary>
public class DrinkableProperty : CharacterInteraction {
	public DrinkablePropertyContent drinkContent;
	// 0 (empty) to 100 (full)
	public float drinkAmount;

	private CharacterProperty characterDrinking;
	private bool isDrinking;
	private IDrinkPropertyEvent[] drinkEvents;

	#region >========= CORE METHODS[PUBLIC] =========<
	public void Refill() {
		drinkAmount = 100;
		for (int i = 0; i < drinkEvents.Length; i++) {
			drinkEvents[i].OnDrinkRefill();
		}
	}
	/// <summary>
	/// Only a person's face qualifies, only if no captor holds the person or the captor allows
	/// edibles and drinks, and only while there is drink left.
	/// </summary>
	public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
		if (character.characterSpecies == CharacterSpecies.Person && receiverBodyPart == CharacterBodyPart.Face && drinkAmount > 0) {
			if (character.characterCaptor == null || character.characterCaptor.allowEdiblesAndDrinks) {
				characterDrinking = character;
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// The character opens its mouth instead of looking at the drink.
	/// </summary>
	public override bool shouldCharacterLook { get { return false; } protected set { } }
	public override void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false) {
		if (character == characterDrinking && receiverBodyPart == CharacterBodyPart.Face && !isDrinking && drinkAmount > 0) {
			isDrinking = true;
			if (character.stateController != null && !character.stateController.isOpeningMouth) {
				character.stateController.SetState(CharacterState.OpeningMouth);
			}
		}
	}
	public override void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
		if (character == characterDrinking) {
			StopDrinking();
		}
	}
	public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
		if (character == characterDrinking) {
			StopDrinking();
		}
		return false;
	}
	#endregion
	#region >========= CORE METHODS[PRIVATE] =========<
	/// <summary>
	/// Closes the mouth by setting the stored state again and forgets the character.
	/// </summary>
	private void StopDrinking() {
		isDrinking = false;
		if (characterDrinking != null && characterDrinking.stateController != null && characterDrinking.stateController.isOpeningMouth) {
			characterDrinking.stateController.SetState(characterDrinking.stateController.characterState);
		}
		characterDrinking = null;
	}
	private void DrinkDepleted() {
		drinkAmount = 0;
		StopDrinking();
		drinkContent.SetContent(DrinkType.None);
		for (int i = 0; i < drinkEvents.Length; i++) {
			drinkEvents[i].OnDrinkDepleted();
		}
	}
	#endregion
	#region >========= UNITY METHODS[OVERRIDE] =========<
	public override void Awake() {
		base.Awake();
		drinkEvents = GetComponents<IDrinkPropertyEvent>();
	}
	private void Update() {
		if (isDrinking) {
			// Drains 25 a second, so a full container empties in 4 s.
			drinkAmount -= 25f * Time.deltaTime;
			if (drinkAmount <= 0) {
				DrinkDepleted();
			}
		}
	}
	#endregion
}
