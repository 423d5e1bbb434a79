/// <summary>
/// None is zero, the value of any unset field.
/// </summary>
public enum StorableType {
	None,
	LabBeaker,
	Stretcher,
	Wheelchair,
	LabTube,
	MicroscopePlate,
	Food,
	Newborn
}
