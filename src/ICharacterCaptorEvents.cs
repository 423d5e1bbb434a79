public interface ICharacterCaptorEvents {
	void OnCharacterCaptured(Interactable interactable, bool playSound);
	void OnCharacterReleased(Interactable interactable, bool playSound);
	void OnDragCharacterOver(Interactable interactable);
	void OnDragCharacterExit(Interactable interactable);
}
