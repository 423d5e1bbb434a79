/*
 * Shows one content child inside a beaker and tints its steam to match. The steam starts when the
 * beaker is stored in a LabBeaker-type storage and stops when it is released from one.
 */
using UnityEngine;

public class LabBeaker : MonoBehaviour, IStorableEvent
{
    public ParticleSystem steamParticles;
	public Transform contentGroup;
    Color[] steamColors =
	{
        new Color(0.78f, 0.35f, 1f),
        new Color(0.65f, 1f, 0.24f),
        new Color(1f, 0.33f, 0.74f),
        new Color(0.12f, 0.88f, 1f),
    };

    public void SetContent (int contentNum)
    {
        // main is a struct wrapper, and setting startColor on it writes through to the particle
        // system.
        var steamMain = steamParticles.main;
		// Child 0 is never touched. Child contentNum+1 is enabled and all others are disabled; for
		// example, contentNum 2 enables child 3. steamColors has four entries, so contentNum must
		// be 0 to 3.
		for (int i = 1; i < contentGroup.childCount; i++) contentGroup.GetChild (i).gameObject.SetActive (i == contentNum + 1);
        steamMain.startColor = steamColors[contentNum];
	}

	void IStorableEvent.OnReleased(ReceiverStorage storage)
	{
        if (storage.storageType == StorableType.LabBeaker)
        {
            steamParticles.Stop();
        }
    }

    void IStorableEvent.OnStored(ReceiverStorage storage)
    {
        if (storage.storageType == StorableType.LabBeaker)
        {
            steamParticles.Play();
        }
    }

    void Start ()
    {
		for (int i = 1; i < contentGroup.childCount; i++) contentGroup.GetChild (i).gameObject.SetActive (false);
    }
}
