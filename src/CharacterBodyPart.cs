/// <summary>
/// None comes first, so zero or an unset field reads as None.
/// </summary>
public enum CharacterBodyPart {
	None,
	Head,
	Face,
	WholeBody
}
