/*
 * Lets a brush dragged over a character's head toggle the haircut every second.
 * CheckReactionConditions claims one character at a time: the part must be the head, no character
 * may be claimed yet, the character must not be a baby and must have an appearance. Dragging over
 * that character starts ChangeHaircut, which waits one second, shows particles, plays a success
 * sound, toggles the haircut and starts itself again. Dragging off or dropping stops the loop and
 * releases the character, and OnDropOverCharacter always returns false.
 */
using System.Collections;
using UnityEngine;
using ZenraNia;

public class HairBrushCharacterInteraction : CharacterInteraction
{
	private CharacterProperty characterToReact;
	private IEnumerator changeHaircutDelayed;

	private bool isWaitingForHaircut;

	public override bool CheckReactionConditions(
		CharacterProperty character,
		CharacterBodyPart receiverBodyPart)
	{
		if (receiverBodyPart ==CharacterBodyPart.Head &&
		    characterToReact == null &&
			character.characterAge != CharacterAge.Baby &&
			character.appearance != null)
		{
			characterToReact = character;
			return true;
		}
		else
			return false;
	}

	public override void OnDragOverCharacter(CharacterProperty character,
	                                         CharacterBodyPart receiverBodyPart,
	                                         bool isCapturedByOtherInteractable = false)
	{
		// once the character is found, it will change her haircut after 1 seconds
		if (character == characterToReact && !isWaitingForHaircut)
		{
			isWaitingForHaircut = true;
			changeHaircutDelayed = ChangeHaircut();
			StartCoroutine(changeHaircutDelayed);
		}
	}

	public override void OnDragExitCharacter(CharacterProperty character,
	                                         CharacterBodyPart receiverBodyPart)
	{
		if (character == characterToReact)
		{
			StopChangingHaircut();
			characterToReact = null;
		}
	}

	public override bool OnDropOverCharacter(CharacterProperty character,
	                                         CharacterBodyPart receiverBodyPart)
	{
		if (character == characterToReact)
		{
			StopChangingHaircut();
			characterToReact = null;
		}

		return false;
	}

	private void StopChangingHaircut()
	{
		isWaitingForHaircut = false;
		if (changeHaircutDelayed != null)
		{
			// The field holds the latest restarted enumerator, so this stops the loop that is
			// running.
			StopCoroutine(changeHaircutDelayed);
		}
	}

	IEnumerator ChangeHaircut()
	{
		yield return new WaitForSeconds(1f);
		// Rechecked after the wait, because the character may have been released or lost its
		// appearance in the meantime.
		if (characterToReact != null && characterToReact.appearance != null)
		{
			Singleton<EffectsController>.instance.ShowSuccessParticles(
				characterToReact.containerHead.position + new Vector3(0f, 0.4f, 0f),
				true
			);
			GameManager.instance.soundKit.PlayClip(
				SceneSound.instance.OnSuccess
			);
			// change haircut
			characterToReact.appearance.ToggleHaircut();
		}
		changeHaircutDelayed = ChangeHaircut();
		StartCoroutine(changeHaircutDelayed);
	}
}
