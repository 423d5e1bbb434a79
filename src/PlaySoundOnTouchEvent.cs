/*
 * Plays a clip on the SFX channel while a touch is held, optionally looping, and stops it when the
 * touch ends.
 */
using ZenraNia;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaySoundOnTouchEvent : TouchEvent
{
    public AudioClip clip;
    public bool playInLoop;

    private AudioSource source;

    public override bool OnTouchStarted(PointerEventData eventData)
    {
        // Keeps the AudioSource returned by soundKit so OnTouchEnded can stop it.
        source = GameManager.instance.soundKit.PlayClip(clip, SoundKitChannel.SFX_CHANNEL);
        this.source.loop = playInLoop;
        return false;
    }

    public override bool OnTouchEnded(PointerEventData eventData)
    {
        if(source != null)
        {
            this.source.Stop();
            // Loop is cleared before the reference is dropped, leaving the source non-looping.
            this.source.loop = false;
            this.source = null;
        }
        return false;
    }
}
