/*
 * Drives an ultrasound screen that shows one of three views. Touching the transducer turns the
 * screen on in its empty view. Dragging the transducer over this receiver runs a one-second scan
 * that shows either a normal or a pregnant view, based on the character held by characterCaptor.
 * Leaving the receiver, or the scan timing out, returns the screen to its empty view.
 * isTransducerRunning blocks overlapping scans, and delayedCallTween holds the pending scan end so
 * it can be cancelled.
 */
using UnityEngine;
using DG.Tweening;

public class UltrasoundReceiver : ReceiverReaction
{

    public CharacterCaptor characterCaptor;
    public GameObject pregnantCharacterScreen;
    public GameObject normalCharacterScreen;
    public GameObject noCharacterScreen;
    public ParticleSystem screenParticles;
    public ParticleSystem transducerParticles;

    private Tween delayedCallTween;

    private bool isTransducerRunning;


    #region ReceiverReaction
    public override bool CheckReactionConditions(Interactable interactable)
    {
        // Only interacts with ultrasound transducer
        if (interactable.interactableType != InteractableType.UltrasoundTransducer)
            return false;

        return true;
    }

    /// <summary>
    /// Starts a scan only for the tracked transducer and only while no scan is running. After a
    /// scan ends, a later call starts a new one.
    /// </summary>
    public override bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false)
    {
        // Check if it is the correct interactable
        if (interactable == interactableToReact)
        {
            if (!isTransducerRunning)
            {
                RunTransducerScan();
                return true;
            }
        }



        return false;
    }

    public override void OnDragExit(Interactable interactable)
    {
        // Check if it is the correct interactable
        if (interactable == interactableToReact)
        {
            if (isTransducerRunning)
            {
                if (delayedCallTween != null)
                {
                    // Kill(false) cancels the pending scan end without running its callback, so
                    // the empty view is restored here instead.
                    delayedCallTween.Kill(false);
                }
                noCharacterScreen.SetActive(true);
                normalCharacterScreen.SetActive(false);
                pregnantCharacterScreen.SetActive(false);
            }
        }

        // Reset even for other interactables, so any drag exit allows the next scan to start.
        isTransducerRunning = false;
    }

    #endregion

    /// <summary>
    /// Starts both particle systems and shows the empty view. A scan has not started yet.
    /// </summary>
    public void TurnOnScreen()
    {
        screenParticles.Play();
        transducerParticles.Play();
        noCharacterScreen.SetActive(true);
        normalCharacterScreen.SetActive(false);
        pregnantCharacterScreen.SetActive(false);
    }

    public void TurnOffScreen()
    {
        screenParticles.Stop();
        transducerParticles.Stop();
        noCharacterScreen.SetActive(false);
        normalCharacterScreen.SetActive(false);
        pregnantCharacterScreen.SetActive(false);
        // Cancels a scan still in progress so its delayed callback cannot bring a view back onto a
        // screen that is off.
        if (delayedCallTween != null)
        {
            delayedCallTween.Kill(false);
        }
        isTransducerRunning = false;
    }

    private void RunTransducerScan()
    {
        isTransducerRunning = true;
        if (characterCaptor.characterCaptured != null)
        {

            // A captured character counts as pregnant only if it is female, adult, and its outfit
            // cannot be changed. Any other captured character gets the normal view.
            bool isPregnant = (characterCaptor.characterCaptured.character.characterGender == CharacterGender.Female
                && characterCaptor.characterCaptured.character.characterAge == CharacterAge.Adult
                && !characterCaptor.characterCaptured.character.outfit.isAllowedToChangeOutfit);
            if (isPregnant)
            {
                noCharacterScreen.SetActive(false);
                normalCharacterScreen.SetActive(false);
                pregnantCharacterScreen.SetActive(true);
            }
            else
            {
                noCharacterScreen.SetActive(false);
                normalCharacterScreen.SetActive(true);
                pregnantCharacterScreen.SetActive(false);
            }
        }
        else
        {
            noCharacterScreen.SetActive(true);
            normalCharacterScreen.SetActive(false);
            pregnantCharacterScreen.SetActive(false);
        }

        // TransducerScanEnd runs one second later unless OnDragExit or TurnOffScreen kills this
        // tween first.
        delayedCallTween = DOVirtual.DelayedCall(1, TransducerScanEnd);

    }

    private void TransducerScanEnd()
    {
        noCharacterScreen.SetActive(true);
        normalCharacterScreen.SetActive(false);
        pregnantCharacterScreen.SetActive(false);

        isTransducerRunning = false;
    }
}
