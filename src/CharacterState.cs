/// <summary>
/// Idle is the zero value and so the default state.
/// </summary>
public enum CharacterState {
	Idle,
	Looking,
	OpeningMouth,
	Eating
}
