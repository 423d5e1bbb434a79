public enum DrinkType {
	// No drink shown
	None,
	Water,
	Juice
}
