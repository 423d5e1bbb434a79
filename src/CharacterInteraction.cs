using UnityEngine;

/// <summary>
/// Base of what an item does when it is dragged over or dropped on a part of a character. The
/// Interactable on the same GameObject asks CheckReactionConditions when it enters a character's
/// part and drives only the interactions that accepted it.
/// </summary>
public abstract class CharacterInteraction : MonoBehaviour
{
	protected Interactable interactable;

	/// <summary>
	/// True when the character should look at the item while it hovers over it.
	/// </summary>
	public virtual bool shouldCharacterLook { get; protected set; } = true;

	public virtual bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart) { return false; }

	public virtual void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false) { }

	public virtual void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart) { }

	/// <summary>
	/// @return True if the drop was taken by this interaction.
	/// </summary>
	public virtual bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart) { return false; }

	public virtual void Awake()
	{
		interactable = GetComponent<Interactable>();
	}
}
