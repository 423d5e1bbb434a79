public interface IPoolReaction {
	void OnInteractableAddedToPool(Interactable interactable);
	void OnInteractableRemovedFromPool(Interactable interactable);
}
