/*
 * Lets a trash bin take in disposable items that a drag has assigned to it as interactableToReact.
 * Dragging the item over the bin opens the lid and dragging it away closes it. Dropping it plays
 * particles, a sound and a squash animation, then disposes the item and closes the lid. The
 * isBinOpen flag keeps the lid tweens and their sounds from replaying on repeated open or close
 * calls.
 */
using UnityEngine;
using DG.Tweening;

public class TrashBin : ReceiverReaction
{

    public Transform binCover;
    public Transform binView;
    public Vector3 particlesPosDelta;
    public ParticleSystem customParticles;

    [Space(12)]
    [Header("Open/Close Bin References")]
    public Vector3 binCoverRotationOpened;
    public Vector3 binCoverRoationClosed;

    [Space(12)]
    [Header("AudioClip")]

    public AudioClip onOpenedCoverClip;
    public AudioClip onClosedCoverClip;
    public AudioClip onDisposeClip;

    private bool isBinOpen = false;

    /// <summary>
    /// Refuses a new item while one is already tracked, and refuses items that have no disposable
    /// component or are not currently allowed to be disposed.
    /// </summary>
    public override bool CheckReactionConditions(Interactable interactable)
    {

        // Check if bin is empty
        if (interactableToReact != null)
            return false;

        // Check if interactable is disposable
        if (!interactable.disposable)
            return false;

        // Check if interactable is allowed to dispose
        if (!interactable.disposable.isAllowedToDispose)
            return false;


        return true;
    }

    public override bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false)
    {
        // Only the item being tracked opens the lid. Any other item returns false so this bin does
        // not claim it.
        if (interactableToReact == interactable)
        {
            OpenBin();
            return true;
        }


        return false;
    }

    public override void OnDragExit(Interactable interactable)
    {
        if (interactableToReact == interactable)
        {
            CloseBin();
            // Clearing the tracked item lets CheckReactionConditions accept a new one.
            interactableToReact = null;
        }
    }

    public override bool OnDropOver(Interactable interactable)
    {
        if (interactableToReact == interactable)
        {

            // Show clean custom particles or use general
            if (customParticles != null)
            {
                customParticles.Play();
            }
            else
            {
                ZenraNia.Singleton<EffectsController>.instance.ShowSmokeParticles(transform.position + particlesPosDelta, true);
            }


            // Play clip
            if (onDisposeClip != null)
            {
                ZenraNia.Singleton<GameManager>.instance.soundKit.PlayClip(onDisposeClip);
            }
            
            
            // Jump animation
            if (binView != null)
            {
                // The bin is squashed to 0.8 by 1.3 by 0.8, then springs back to full scale over
                // 0.7 seconds with an elastic ease.
                binView.localScale = new Vector3(0.8f, 1.3f, 0.8f);
                binView.DOScale(Vector3.one, 0.7f).SetEase(Ease.OutElastic);
            }

            // Dispose interactable
            interactable.disposable.Dispose();

            CloseBin();
            // Disposal and lid closing run before the tracked item is cleared, and the method
            // returns true to report that the drop was handled.
            interactableToReact = null;


            return true;
        }

        return false;
    }

    public override void OnDropWithoutReaction(Interactable interactable)
    {

    }

    private void OpenBin()
    {
        if (!isBinOpen && binCover != null)
        {
            isBinOpen = true;

            // Stops any lid tween still running so the opening rotation starts from where the lid
            // is now.
            binCover.DOKill();
            binCover.DOLocalRotate(binCoverRotationOpened, 0.3f).SetEase(Ease.OutExpo);

            if (onOpenedCoverClip != null)
            {
                ZenraNia.Singleton<GameManager>.instance.soundKit.PlayClip(onOpenedCoverClip);
            }
        }   

    }

    private void CloseBin()
    {

        if (isBinOpen && binCover != null)
        {
            isBinOpen = false;

            // Closing takes 1 second with an elastic ease, which is slower than the 0.3 second
            // opening.
            binCover.DOLocalRotate(binCoverRoationClosed, 1f).SetEase(Ease.OutElastic);

            if (onClosedCoverClip != null)
            {
                ZenraNia.Singleton<GameManager>.instance.soundKit.PlayClip(onClosedCoverClip);
            }
        }

    }

}
