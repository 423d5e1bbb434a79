/*
 * Cures a captured character in a booth. Dragging a character over it opens the doors, and
 * dragging it away closes them. Capturing a character starts a timed treatment: the touch detector
 * is locked and the doors close, the effect starts after 1 s, and 4 s later any infection is cured
 * at virusReleasePosition, the doors reopen and the lock is removed. All door and working sounds
 * share one AudioSource from the sound kit, which is stopped before each new clip. Start must
 * create that source before any event arrives.
 */
using DG.Tweening;
using UnityEngine;
using ZenraNia;

public class LabHealer : MonoBehaviour, ICharacterCaptorEvents
{
	public Transform leftDoor;
	public Transform rightDoor;
	public GameObject healerOn;
    public ParticleSystem healerParticles;
    public BoxCollider touchDetector;
    public LogicLockerCollider touchDetectorLogicLocker;
    public Transform virusReleasePosition;
    /// <summary>
    /// Set on capture and cleared on drag exit. EndTreatment reads it 5 s after capture.
    /// </summary>
    CharacterProperty characterHealing;

    Tween leftDoorTween;
    Tween rightDoorTween;

    AudioSource healerSource;
    /// <summary>
    /// Guards OpenDoors and CloseDoors so repeated drag-over or exit events do not restart the
    /// tweens or replay the sounds.
    /// </summary>
    bool isHealerOpen;
    void ICharacterCaptorEvents.OnCharacterCaptured (Interactable interactable, bool playSound)
    {
        characterHealing = interactable.character;
        StartTreatment ();
    }

    void ICharacterCaptorEvents.OnCharacterReleased (Interactable interactable, bool playSound)
    {
    }

    void ICharacterCaptorEvents.OnDragCharacterExit (Interactable interactable)
    {
        characterHealing = null;
        CloseDoors ();
    }

    void ICharacterCaptorEvents.OnDragCharacterOver (Interactable interactable)
    {
        OpenDoors ();
    }

    void StartTreatment ()
    {
        // The lock added here is removed only in EndTreatment, about 5 s later.
        touchDetectorLogicLocker.AddLock ();
        // The doors start a 1 s close now, so healing begins as they finish.
        DOVirtual.DelayedCall (1, () => StartHealing ());
        CloseDoors ();
    }

    void StartHealing ()
    {
        healerOn.SetActive (true);
        healerParticles.Play ();
        DOVirtual.DelayedCall (4f, () => EndTreatment ());

        healerSource.Stop ();
        Singleton<GameManager>.instance.soundKit.PlayClip (Singleton<SceneSound>.instance.healerWorking, healerSource);
    }

    void EndTreatment ()
    {
        // Only infected characters are cured, and the virus is released at the world position of
        // the release point.
        if (characterHealing.disease.isInfected) characterHealing.disease.CureInfectionAndReleaseVirusAtPosition (virusReleasePosition.position);
        healerOn.SetActive (false);
        healerParticles.Stop ();
        OpenDoors ();
        touchDetectorLogicLocker.RemoveLock ();
    }

    void OpenDoors ()
    {
        if (isHealerOpen == true) return;
        isHealerOpen = true;

        // Door tweens still running are killed, so a reversal starts from the current angle.
        CancelTweeners ();

        // The doors swing to ±90° on local Y to open and back to 0 to close.
        leftDoorTween = leftDoor.DOLocalRotate (new Vector3 (0, 90, 0), 1).SetEase (Ease.OutExpo);
        rightDoorTween = rightDoor.DOLocalRotate (new Vector3 (0, -90, 0), 1).SetEase (Ease.OutExpo);

        healerSource.Stop ();
        Singleton<GameManager>.instance.soundKit.PlayClip (Singleton<SceneSound>.instance.healerDoorOpen, healerSource);
    }

    void CloseDoors ()
    {
        if (isHealerOpen == false) return;
        isHealerOpen = false;

        CancelTweeners ();

        leftDoorTween = leftDoor.DOLocalRotate (new Vector3 (0, 0, 0), 1).SetEase (Ease.InOutExpo);
        rightDoorTween = rightDoor.DOLocalRotate (new Vector3 (0, 0, 0), 1).SetEase (Ease.InOutExpo);

        healerSource.Stop ();
        Singleton<GameManager>.instance.soundKit.PlayClip (Singleton<SceneSound>.instance.healerDoorClose, healerSource);
    }

    void CancelTweeners ()
    {
        if (leftDoorTween != null) leftDoorTween.Kill ();
        if (rightDoorTween != null) rightDoorTween.Kill ();
    }

    void Start ()
    {
        healerSource = Singleton<GameManager>.instance.soundKit.CreateEmptyChannel ();
    }
}
