namespace ZenraNia
{
	/// <summary>
	/// English is zero, so an unset field reads as English.
	/// </summary>
	public enum SupportedLanguage
	{
		English,
		Chinese,
		Spanish,
		Portuguese
	}
}
