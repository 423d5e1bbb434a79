/*
 * Plays one clip when a wearable is put on a character and another when it is released; an
 * unassigned clip means no sound for that event.
 */
using ZenraNia;
using UnityEngine;

public class PlayClipOnWearableEvent : MonoBehaviour, IWearableEvents
{
    public AudioClip onWearedClip;
    public AudioClip onReleasedClip;

    void IWearableEvents.OnReleaseFromWearing(CharacterProperty character)
    {
        if(onReleasedClip != null)
            GameManager.instance.soundKit.PlayClip(onReleasedClip);
    }

    void IWearableEvents.OnWearing(CharacterProperty character)
    {
        if (onWearedClip != null)
            GameManager.instance.soundKit.PlayClip(onWearedClip);
    }
}
