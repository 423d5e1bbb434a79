/*
 * Plays clips when an interactable is stored in or released from storage.
 */
using ZenraNia;
using UnityEngine;

public class PlaySoundOnStorageEvent : MonoBehaviour, IStorageEvent
{
    public AudioClip onStoredClip;
    public AudioClip onReleasedClip;

    void IStorageEvent.OnReleasedInteractable(Interactable interactable)
    {
        if (onReleasedClip != null)
            GameManager.instance.soundKit.PlayClip(onReleasedClip);
    }

    void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart)
    {
        // Stored events with isStart true are silent; only those with isStart false play
        // onStoredClip.
        if(isStart == false && onStoredClip != null)
            GameManager.instance.soundKit.PlayClip(onStoredClip);
    }
}
