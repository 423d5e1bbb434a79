/// <summary>
/// None is zero, the value of any unset field.
/// </summary>
public enum InteractableType {
	None,
	LabColoredFlasket,
	RestaurantTray,
	UltrasoundTransducer
}
