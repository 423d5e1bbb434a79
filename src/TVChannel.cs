/*
 * Registers itself as a viewer of channel numChannel while enabled and unregisters when disabled,
 * looking up a manager in the scene if none is assigned.
 */
using UnityEngine;

public class TVChannel : MonoBehaviour {

	public TVChannelsManager channelsManager;
	public int numChannel;

	void OnEnable()
	{
		if (channelsManager == null) {
			channelsManager = FindObjectOfType<TVChannelsManager> ();
		}

		if (channelsManager != null) {
			channelsManager.ViewChannel(numChannel);
		}
	}

	void OnDisable()
	{
		if (channelsManager != null) {
			channelsManager.StopViewingChannel(numChannel);
		}
	}
}
