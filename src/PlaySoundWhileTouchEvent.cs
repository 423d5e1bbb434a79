/*
 * Repeats a clip for as long as a touch is held, replaying it every delayBetweenReps seconds
 * counted from the start of the previous play.
 */
using DG.Tweening;
using ZenraNia;
using UnityEngine;
using UnityEngine.EventSystems;

public class PlaySoundWhileTouchEvent : TouchEvent
{
    public AudioClip clip;

    public float delayBetweenReps;

    private bool isTouching;
    private Tween repeatingDelayed;

    public override bool OnTouchStarted(PointerEventData eventData)
    {
        isTouching = true;
        PlaySound();
        return false;
    }

    public override bool OnTouchEnded(PointerEventData eventData)
    {
        this.isTouching = false;
        // Killing the pending call ends the chain at once; the flag alone would stop it only after
        // one more play.
        if(repeatingDelayed != null)
            this.repeatingDelayed.Kill();
        return false;
    }

    void PlaySound()
    {
        GameManager.instance.soundKit.PlayClip(clip, SoundKitChannel.SFX_CHANNEL);

        if (this.isTouching)
        {
            // Each play schedules the next; e.g. a 0.5 s delay with a 2 s clip has up to four
            // copies sounding together.
            this.repeatingDelayed = DOVirtual.DelayedCall(this.delayBetweenReps, () => PlaySound());
        }
    }
}
