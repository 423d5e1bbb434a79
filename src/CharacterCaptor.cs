using UnityEngine;

/// <summary>
/// A seat for one character (bed, chair, elevator spot...). Notifies ICharacterCaptorEvents on its
/// GameObject and raises its events when a character is captured or released.
/// </summary>
public class CharacterCaptor : MonoBehaviour
{
	#region properties
	public bool allowEdiblesAndDrinks;
	public bool allowChangeOutfit;

	public Interactable characterCaptured;

	public System.Action onCharacterCaptured;
	public System.Action onCharacterReleased;
	#endregion

	#region BL
	/// <summary>
	/// Seats the character at the captor. Also used for the character already held, to seat it
	/// again (the ambulance does it on arrival).
	/// </summary>
	public void CaptureCharacter(Interactable interactable, bool playSound)
	{
		characterCaptured = interactable;
		interactable.HoldAt(transform);
		interactable.character.characterCaptor = this;

		foreach (ICharacterCaptorEvents captorEvents in GetComponents<ICharacterCaptorEvents>())
		{
			captorEvents.OnCharacterCaptured(interactable, playSound);
		}
		if (onCharacterCaptured != null) onCharacterCaptured();
	}

	/// <summary>
	/// Called by the captured Interactable when a drag takes it away. The character keeps its
	/// parent until it is dropped.
	/// </summary>
	internal void ReleaseCharacter()
	{
		Interactable interactable = characterCaptured;
		characterCaptured = null;
		interactable.character.characterCaptor = null;

		foreach (ICharacterCaptorEvents captorEvents in GetComponents<ICharacterCaptorEvents>())
		{
			captorEvents.OnCharacterReleased(interactable, true);
		}
		if (onCharacterReleased != null) onCharacterReleased();
	}

	/// <summary>
	/// Only a free captor tells its listeners that a character hovers over it.
	/// </summary>
	public void OnDragCharacterOver(Interactable interactable)
	{
		if (characterCaptured != null)
			return;

		foreach (ICharacterCaptorEvents captorEvents in GetComponents<ICharacterCaptorEvents>())
		{
			captorEvents.OnDragCharacterOver(interactable);
		}
	}

	public void OnDragCharacterExit(Interactable interactable)
	{
		if (characterCaptured != null)
			return;

		foreach (ICharacterCaptorEvents captorEvents in GetComponents<ICharacterCaptorEvents>())
		{
			captorEvents.OnDragCharacterExit(interactable);
		}
	}
	#endregion
}
