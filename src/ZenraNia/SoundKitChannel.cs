namespace ZenraNia
{
	/// <summary>
	/// MUSIC_CHANNEL is zero, so an unset field reads as it.
	/// </summary>
	public enum SoundKitChannel
	{
		MUSIC_CHANNEL,
		SFX_CHANNEL,
		VOICE_CHANNEL
	}
}
