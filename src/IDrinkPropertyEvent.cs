public interface IDrinkPropertyEvent {
	void OnDrinkRefill();
	void OnDrinkDepleted();
}
