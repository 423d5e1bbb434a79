/*
 * Plays a spin-and-squash animation on a toy ambulance after the player lets go of it.
 * OnTouchEnded only flags a request, and only when the interactable is free, not stored and not
 * worn. Update then waits until the rigidbody's vertical velocity is exactly zero before calling
 * AnimateToy. AnimateToy keeps the interactable busy and kinematic until the spin ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class AmbulanceTouchEvents : TouchEvent
{
    #region properties

    public Transform ambulance;

    Interactable interactable;
    StorableProperty storable;
    WearableProperty wearable;
    bool isWaitingToMove;
    #endregion

    #region BL

    public override bool OnTouchStarted(PointerEventData eventData = null)
    {
        return false;
    }

    public override bool OnTouchEnded(PointerEventData eventData = null)
    {
        if (interactable.isBusy)
        {
            return false;
        }

        if (interactable.storable.isStored)
        {
            return false;
        }

        if (interactable.wearable.characterWearingThis != null)
        {
            return false;
        }

        if (isWaitingToMove)
        {
            return false;
        }

        isWaitingToMove = true;
        // Returns false even when a request has been flagged.
        return false;
    }

    void AnimateToy()
    {
        interactable.SetBusy(true);

        interactable.interactableRigidbody.isKinematic = true;
        ambulance.DOLocalRotate(new Vector3(0f, 360f, 0f), 2f, RotateMode.LocalAxisAdd).SetEase(Ease.Linear).OnComplete(() => AfterAnimatingToy());
        // Eight 0.25 s yoyo steps take 2 s, the same as the spin, so squash and rotation end
        // together.
        ambulance.DOScale(new Vector3(1.2f, 0.8f, 1.2f), 0.25f).SetEase(Ease.InQuad).SetLoops(8, LoopType.Yoyo);
        PlayToySound();
    }

    public void AfterAnimatingToy()
    {
        interactable.SetBusy(false);

        interactable.interactableRigidbody.isKinematic = false;
    }

    private void PlayToySound()
    {
    }
    #endregion

    #region mono

    void Update()
    {
        if (isWaitingToMove)
        {
            // An exact zero, so the animation waits until the toy has stopped moving vertically.
            if (interactable.interactableRigidbody.velocity.y == 0f)
            {
                isWaitingToMove = false;
                AnimateToy();
            }
        }
    }

    void Awake()
    {
        interactable = GetComponent<Interactable>();
        storable = GetComponent<StorableProperty>();
        wearable = GetComponent<WearableProperty>();
    }
    #endregion
}
