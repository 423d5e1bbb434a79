/*
 * Plays a timed dispense animation. ShowDispenseAnimation tilts the food view and shows particles.
 * One second later AfterDispenseAnimation tilts the view back, and 3.5 s after that
 * EndDispenseAnimation clears isShowingAnimation. A touch end jumps straight to the end state.
 * Only one pending delayed call is kept in delayedEnd, so each new step replaces the previous one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class KibbleDispenser : TouchEvent
{
    public Transform vetFoodView;
    public GameObject kibblesParticles;

    public bool isShowingAnimation { get; set; }

    Tween delayedEnd;

    public void ShowDispenseAnimation ()
    {
        isShowingAnimation = true;
        vetFoodView.DOLocalRotate (new Vector3 (0, 0, -45), 0.1f);
        kibblesParticles.SetActive (true);

        if (delayedEnd != null) delayedEnd.Kill ();
        delayedEnd = DOVirtual.DelayedCall (1, () => AfterDispenseAnimation ());
    }

    void AfterDispenseAnimation ()
    {
        vetFoodView.DOLocalRotate (new Vector3 (0, 0, 0), 0.1f);
        kibblesParticles.SetActive (false);

        if (delayedEnd != null) delayedEnd.Kill ();
        delayedEnd = DOVirtual.DelayedCall (3.5f, () => EndDispenseAnimation ());
    }

    public override bool OnTouchEnded (PointerEventData eventData = null)
    {
        EndDispenseAnimation ();
        return false;
    }

    void EndDispenseAnimation ()
    {
        if (delayedEnd != null) delayedEnd.Kill ();
        // Running rotation tweens are killed before the rotation is snapped to identity, so an
        // active tween cannot overwrite the reset.
        vetFoodView.DOKill (false);
        vetFoodView.localRotation = Quaternion.identity;
        kibblesParticles.SetActive (false);
        isShowingAnimation = false;
    }
}
