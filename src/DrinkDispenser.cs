/*
 * Plays a two-phase pour animation on the interactable's view and snaps the view to its end pose
 * if the touch ends early. ShowServingTransition starts four DOTween tweens. The first two tilt
 * and lift the view over 0.2 s. After a 0.4 s delay, the other two turn it to endServingRotation
 * and return it to the origin over 0.4 s, and isDispensing is cleared when that final rotation
 * completes. CancelServingTransition kills whichever tweens are still held and resets the flag and
 * the pose. hasContent is seeded from hasContentOnStart in Awake and otherwise changes only
 * through SetContent.
 */
using DG.Tweening;
using UnityEngine;

public class DrinkDispenser : TouchEvent {
    public DrinkType dispenserDrinkType;
    public bool hasContentOnStart = true;
    public Vector3 servingRotation;
    public Vector3 endServingRotation;
    /// <summary>
    /// True from the start of a pour until its final rotation completes or the pour is cancelled;
    /// while true, a second ShowServingTransition call returns at once.
    /// </summary>
    public bool isDispensing { get; private set; }
    public bool hasContent { get; private set; }
    private Interactable interactable;
    private Tweener initRotationTweener;
    private Tweener initMoveTweener;
    private Tweener finalRotationTweener;
    private Tweener finalMoveTweener;
    #region >========= CORE METHODS[PUBLIC] =========<
    /// <summary>
    /// Ending the touch cuts any running pour short through CancelServingTransition.
    /// </summary>
    public override bool OnTouchWillEnd(UnityEngine.EventSystems.PointerEventData eventData = null) {
        CancelServingTransition();
        return false;
    }
    public void SetContent(bool newContent) {
        hasContent = newContent;
    }
    #endregion
    #region >========= CORE METHODS[PUBLIC] =========<
    public void ShowServingTransition() {
        if (isDispensing) {
            return;
        }
        isDispensing = true;
        // Timeline: the first pair runs from 0 to 0.2 s and the second pair from 0.4 to 0.8 s, so
        // the view holds tilted and raised between 0.2 s and 0.4 s.
        initRotationTweener = interactable.view.transform.DOLocalRotate(servingRotation, 0.2f);
        initMoveTweener = interactable.view.transform.DOLocalMove(new Vector3(0, 0.5f, 0f), 0.2f);
        finalRotationTweener = interactable.view.transform.DOLocalRotate(endServingRotation, 0.4f).SetDelay(0.4f).OnComplete(() => {
            isDispensing = false;
        });
        finalMoveTweener = interactable.view.transform.DOLocalMove(Vector3.zero, 0.4f).SetDelay(0.4f);
    }
    public void CancelServingTransition() {
        if (initRotationTweener != null) {
            // Kill(false) stops a tween without jumping to its end, so the OnComplete that clears
            // isDispensing does not run; the flag is cleared below instead.
            initRotationTweener.Kill(false);
            initRotationTweener = null;
        }
        if (finalRotationTweener != null) {
            finalRotationTweener.Kill(false);
            finalRotationTweener = null;
        }
        if (initMoveTweener != null) {
            initMoveTweener.Kill(false);
            initMoveTweener = null;
        }
        if (finalMoveTweener != null) {
            finalMoveTweener.Kill(false);
            finalMoveTweener = null;
        }
        isDispensing = false;
        // Position and rotation go back to where a finished pour leaves them.
        interactable.view.transform.localPosition = Vector3.zero;
        interactable.view.transform.localEulerAngles = endServingRotation;
    }
    #endregion
    #region >========= UNITY METHODS[OVERRIDE] =========<
    private void Awake() {
        // Both transition methods go through this reference, so an Interactable must sit on the
        // same GameObject.
        interactable = GetComponent<Interactable>();
        hasContent = hasContentOnStart;
    }
    #endregion
}
