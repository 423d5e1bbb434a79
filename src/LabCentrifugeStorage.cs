/*
 * Runs a centrifuge cycle each time something is stored. The colliders under storages are disabled
 * and the lid closes. The spinner then turns six full turns over 2 s, the lid reopens and the
 * colliders come back. Each step starts from the previous tween's OnComplete, so the order is
 * fixed. Start places the lid open at 45° and enables the colliders.
 */
using UnityEngine;
using DG.Tweening;
using ZenraNia;

public class LabCentrifugeStorage : MonoBehaviour, IStorageEvent
{
    public GameObject storages;

    public Transform centrifugeTop;
    public Transform centrifugeSpinner;

    bool isOpen;

    void IStorageEvent.OnReleasedInteractable (Interactable interactable)
    {
    }

    void IStorageEvent.OnStoredInteractable (Interactable interactable, bool isStart)
    {
        isOpen = false;
        // Disabling the colliders blocks further interaction until AfterCentrifugeOpened enables
        // them again.
        SetCollidersActive (isOpen);
        CloseCentrifugeAndAnimate ();
    }

    void SetCollidersActive (bool isActive)
    {
        // includeInactive is true, so colliders on inactive children are switched as well.
        Collider[] colliders = storages.GetComponentsInChildren<Collider>(true);
        foreach (Collider collider in colliders) collider.enabled = isActive;
    }

    void CloseCentrifugeAndAnimate ()
    {
        centrifugeTop.DOLocalRotate (new Vector3 (0, 0, 0), 0.3f).SetEase (Ease.InBack).OnComplete (() => RotateCentrifuge ());
    }

    void RotateCentrifuge ()
    {
        // LocalAxisAdd adds 2160° relative to the current angle. As an absolute target, 2160°
        // would equal 0 and produce no spin.
        centrifugeSpinner.DOLocalRotate (new Vector3 (0, 360 * 6, 0), 2, RotateMode.LocalAxisAdd).OnComplete (() => OpenCentrifuge ());
        Singleton<GameManager>.instance.soundKit.PlayClip (Singleton<SceneSound>.instance.centrifugeSpin);
    }

    void OpenCentrifuge ()
    {
        centrifugeTop.DOLocalRotate (new Vector3 (45, 0, 0), 0.3f).SetEase (Ease.OutBack).OnComplete (() => AfterCentrifugeOpened());
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<SceneSound>.instance.centrifugeOpen);
    }

    void AfterCentrifugeOpened ()
    {
        isOpen = true;
        SetCollidersActive(isOpen);
    }
    
    void Start ()
    {
        centrifugeTop.localRotation = Quaternion.Euler (new Vector3 (45, 0, 0));
        isOpen = true;
        SetCollidersActive (isOpen);
    }
}
