public interface IStorableEvent {
	void OnStored(ReceiverStorage storage);
	void OnReleased(ReceiverStorage storage);
}
