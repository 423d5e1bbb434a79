public interface IEdibleEvents {
	void OnCharacterEatEdible(CharacterProperty character);
}
