/*
 * Tips a flask's view to pour and then puts it back. ShowServingAnimation rotates and lifts the
 * view over 0.2 s and schedules EndServingAnimation 0.6 s later, which tweens both back to zero.
 * Before each new pair starts, the rotation and position tweens from the previous call are killed.
 * endServingCall is replaced on each call, so only the latest schedule ends the pour. The beaker
 * receiver reads flasketColor as its content index.
 */
using UnityEngine;
using DG.Tweening;
using ZenraNia;

public class LabFlask : MonoBehaviour
{
    public int flasketColor;

	/// <summary>
	/// Set in Awake. The view transform of this component is what gets tweened, not this object's
	/// own transform.
	/// </summary>
	Interactable interactable;
    Tween servingTweener;
    Tween positionTweener;
    Tween endServingCall;

    Vector3 servingRotation = new Vector3 (0f, 0f, 60f);
    Vector3 servingPosition = new Vector3 (0, 0.5f, 0f);
    bool isServing;

    public void ShowServingAnimation ()
    {
        Singleton<GameManager>.instance.soundKit.PlayClip (Singleton<SceneSound>.instance.liquidRefill, SoundKitChannel.SFX_CHANNEL);

        if (servingTweener != null)
        {
            servingTweener.Kill ();
            servingTweener = null;
        }

        if (positionTweener != null)
        {
            positionTweener.Kill ();
            positionTweener = null;
        }

        servingTweener = interactable.view.transform.DOLocalRotate (servingRotation, 0.2f);
        positionTweener = interactable.view.transform.DOLocalMove (servingPosition, 0.2f);
        if (endServingCall != null) endServingCall.Kill ();
        // The final true argument makes the delay ignore Time.timeScale.
        endServingCall = DOVirtual.DelayedCall (0.6f, () => EndServingAnimation (), true);
    }

    void EndServingAnimation ()
    {
        if (servingTweener != null)
        {
            servingTweener.Kill ();
            servingTweener = null;
        }

        if (positionTweener != null)
        {
            positionTweener.Kill ();
            positionTweener = null;
        }

        servingTweener = interactable.view.transform.DOLocalRotate (Vector3.zero, 0.2f);
        positionTweener = interactable.view.transform.DOLocalMove (Vector3.zero, 0.2f);
        DOVirtual.DelayedCall (1f, () => ServingEnded(), true);
    }

    void ServingEnded ()
    {
        isServing = false;
    }

    void Awake ()
    {
        interactable = GetComponent<Interactable> ();
    }
}
