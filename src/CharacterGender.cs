/// <summary>
/// Male is the zero value, so an unset field reads as Male.
/// </summary>
public enum CharacterGender {
	Male,
	Female
}
