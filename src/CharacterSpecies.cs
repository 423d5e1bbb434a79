/// <summary>
/// Person is the zero value, so an unset field reads as Person.
/// </summary>
public enum CharacterSpecies {
	Person,
	Animal
}
