public interface IStorageEvent {
	void OnStoredInteractable(Interactable interactable, bool isStart);
	void OnReleasedInteractable(Interactable interactable);
}
