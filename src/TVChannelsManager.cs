/*
 * Counts viewers for each channel index and keeps each channel's group active only while its count
 * is above zero. Each ViewChannel or StopViewingChannel call changes one count and then refreshes
 * every group.
 */
using UnityEngine;

public class TVChannelsManager : MonoBehaviour {

    public GameObject[] tvChannelsGroup;
    private int[] channelViewers;
   
    #region Public API

    public void ViewChannel(int numChannel)
    {
        // A viewer can be enabled before this manager's Awake, so the counts are made on first use.
        if (channelViewers == null) channelViewers = new int[tvChannelsGroup.Length];
        channelViewers[numChannel]++;
        UpdateChannelsGroup();
    }

    public void StopViewingChannel(int numChannel)
    {
        channelViewers[numChannel]--;
        UpdateChannelsGroup();
    }

    #endregion

    private void UpdateChannelsGroup()
    {
        for (int i = 0; i < tvChannelsGroup.Length; i++)
        {
            // Each group follows its own count. For example, two viewers enable channel 1 and its
            // count goes to 2; one disables it and the count drops to 1, so the group stays
            // active.
            tvChannelsGroup[i].SetActive((channelViewers[i] > 0));
        }
    }

    #region MonoBehaviour Callbacks

    void Awake()
    {
        if (channelViewers == null) channelViewers = new int[tvChannelsGroup.Length];
    }

	void Start()
    {
        // Runs once after Awake so groups with no viewers start hidden even if no viewer ever
        // registers.
        UpdateChannelsGroup();
	}
	
	#endregion
}
