using UnityEngine;

/// <summary>
/// Marks a character's collider as one of its body parts; an item dragged over the collider reacts
/// with that part (the character's own touch detector counts as the whole body).
/// </summary>
public class CharacterBodyPartReceiver : MonoBehaviour
{
	public CharacterBodyPart bodyPart;

	/// <summary>
	/// The character this part belongs to: the CharacterProperty in its parents.
	/// </summary>
	public CharacterProperty character { get { return GetComponentInParent<CharacterProperty>(); } }
}
