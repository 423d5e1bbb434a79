/*
 * Runs the ambulance loop in a scene. It starts parked with its doors open. A tap while isWaiting
 * closes the doors, hides the cargo and drives away, and five seconds later the ambulance is
 * called back along a timed tween path. Arrival opens the doors, re-enables the receiver and
 * storage colliders, and sets isWaiting again. All movement is DOTween on local transforms, with
 * callbacks chaining the stages, and sounds stay muted until the game state has reached Playing.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using ZenraNia;

public class AmbulanceController : MonoBehaviour, IPointerClickHandler {

    #region interface
    /// <summary>
    /// Taps while it is driving or moving its doors are ignored, because isWaiting is false then.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
    {
        if (isWaiting)
        {
            RideAmbulance();
        }
    }
    #endregion

    #region properties

    public bool isWaiting { get; private set; }

    public Material lightsMaterial;

    [Space(12)]
    public Transform ambulanceDoorL;
    public Transform ambulanceDoorR;

    [Space(12)]
    [Header("Receivers")]
    public GameObject stretcherStorage;
    public GameObject wheelchairStorage;
    public GameObject characterReceiver;

    #endregion

    #region BL
    /// <summary>
    /// Ignored while already waiting. Timeline: from 0 to 2 s it turns from -90° and curves to
    /// (34.1, 32.3); from 2 to 4.33 s it drives to Z 10.15. From 4.33 to 5.66 s it turns to 90° and
    /// reaches (29.66, 5.15); then over 1.5 s it backs to X 27.3 with overshoot. AmbulanceArriving
    /// therefore fires about 7.16 s after the call.
    /// </summary>
    public void CallAmbulance()
    {
        if (!isWaiting)
        {
            // Stops leftover tweens so they cannot overwrite the jump to the starting pose.
            transform.DOKill();
            transform.localPosition = new Vector3(23.6f, 0f, 42.9f);
            transform.localRotation = Quaternion.Euler(new Vector3(0f, -90, 0f));

            transform.DOLocalRotate(Vector3.zero, 2f);
            transform.DOLocalMoveX(34.1f, 2f).SetEase(Ease.OutQuad);
            transform.DOLocalMoveZ(32.3f, 2f).SetEase(Ease.InQuad);
            transform.DOLocalMoveZ(10.15f, 2.33f).SetDelay(2f).SetEase(Ease.Linear);
            transform.DOLocalRotate(new Vector3(0, 90f, 0f), 1.33f).SetDelay(2f + 2.33f);
            transform.DOLocalMoveX(29.66f, 1.33f).SetDelay(2f + 2.33f).SetEase(Ease.InQuad);
            transform.DOLocalMoveZ(5.15f, 1.33f).SetDelay(2f + 2.33f).SetEase(Ease.OutQuad);
            transform.DOLocalMoveX(27.3f, 1.5f).SetEase(Ease.OutBack).SetDelay(5.66f).OnStart(() => PlayAmbulanceComingSound()).OnComplete(() => AmbulanceArriving());

            PlayAmbulanceSirenComingSound();
        }
    }

    /// <summary>
    /// Clears isWaiting and the colliders first, so nothing can be dropped in or tapped while it
    /// leaves.
    /// </summary>
    public void RideAmbulance()
    {
        isWaiting = false;
        SetColliders(false);
        PlayCloseDoorSound();

        // Kills only the body's tweens; the door tweens below run on separate transforms.
        transform.DOKill();

        ambulanceDoorL.DOLocalMoveX(0f, .1f).SetDelay(0.5f);
        // The cargo is hidden once the left door has closed, about 0.5 s in.
        ambulanceDoorL.DOLocalMoveZ(0f, 0.5f).SetEase(Ease.OutQuad).OnComplete(()=>DisableAmbulanceContent());

        ambulanceDoorR.DOLocalMoveX(0f, .1f).SetDelay(0.5f);
        ambulanceDoorR.DOLocalMoveZ(0f, .5f).SetEase(Ease.OutQuad).OnComplete(() => PlayAmbulanceGoingSound1());

        // For the first 1 s it backs to X 29.1 with a wind-up. From 1 s to 2.33 s it pulls out to
        // (34.1, 10.15) and straightens, then calls AmbulanceGo.
        transform.DOLocalMoveX(29.1f, 1f).SetEase(Ease.InBack);

        transform.DOLocalMoveX(34.1f, 1.33f).SetEase(Ease.OutQuad).SetDelay(1f);
        transform.DOLocalMoveZ(10.15f, 1.33f).SetDelay(1f).SetEase(Ease.InQuad);
        transform.DOLocalRotate(Vector3.zero, 1.33f).SetDelay(1f).OnComplete(()=>AmbulanceGo());
    }

    void AmbulanceGo()
    {
        PlayAmbulanceGoingSound2();
        lightsMaterial.SetFloat("_ScrollXSpeed", -50f);
        transform.DOLocalMoveZ(-10f, 0.9f).SetEase(Ease.InBack).OnComplete(()=> PlayAmbulanceSirenGoingSound());
        // The 5 s are counted from the start of the drive-off, not from its end.
        DOVirtual.DelayedCall(5f, () => CallAmbulance());
    }

    /// <summary>
    /// Includes inactive children, so colliders are switched even on hidden objects.
    /// </summary>
    void SetColliders(bool colliderState)
    {
        foreach (Collider col in stretcherStorage.GetComponentsInChildren<Collider>(true))
        {
            col.enabled = colliderState;
        }

        foreach (Collider col in wheelchairStorage.GetComponentsInChildren<Collider>(true))
        {
            col.enabled = colliderState;
        }

        foreach (Collider col in characterReceiver.GetComponentsInChildren<Collider>(true))
        {
            col.enabled = colliderState;
        }
    }

    /// <summary>
    /// Also called from Start, so the scene opens with the ambulance parked. The right door's 0.2 s
    /// delay plus 0.7 s move makes arrival finish at 0.9 s.
    /// </summary>
    void AmbulanceArriving()
    {
        lightsMaterial.SetFloat("_ScrollXSpeed", 0f);
        PlayOpenDoorSound();
        EnableAmbulanceContent();

        ambulanceDoorL.DOLocalMoveX(.2f, 0.2f).SetEase(Ease.OutQuad);
        ambulanceDoorL.DOLocalMoveZ(-1.2f, 0.7f).SetDelay(0.2f);

        ambulanceDoorR.DOLocalMoveX(.2f, 0.2f).SetEase(Ease.OutQuad);
        ambulanceDoorR.DOLocalMoveZ(1.4f, 0.7f).SetDelay(0.2f).OnComplete(()=>AmbulanceFinishedArriving());
    }

    void AmbulanceFinishedArriving()
    {
        isWaiting = true;
        SetColliders(true);
    }

    void PlayOpenDoorSound()
    {
        // Needs an active object and a started game, so the parking done in Start is silent.
        if (gameObject.activeInHierarchy && isGameStarted)
        {
            GameManager.I.soundKit.PlayClip(SceneSound.I.ambulanceOpenDoor);
        }
    }

    void PlayCloseDoorSound()
    {
        if (gameObject.activeInHierarchy && isGameStarted)
        {
            GameManager.I.soundKit.PlayClip(SceneSound.I.ambulanceCloseDoor);
        }
    }

    void PlayAmbulanceComingSound()
    {
        if (gameObject.activeInHierarchy && isGameStarted)
        {
            GameManager.I.soundKit.PlayClip(SceneSound.I.ambulanceComing);
        }
    }

    void PlayAmbulanceSirenComingSound()
    {
        if (gameObject.activeInHierarchy && isGameStarted)
        {
            GameManager.I.soundKit.PlayClip(SceneSound.I.ambulanceSirenComing);
        }
    }

    void PlayAmbulanceGoingSound1()
    {
        if (gameObject.activeInHierarchy && isGameStarted)
        {
            GameManager.I.soundKit.PlayClip(SceneSound.I.ambulanceGoing1);
        }
    }

    void PlayAmbulanceGoingSound2()
    {
        if (gameObject.activeInHierarchy && isGameStarted)
        {
            GameManager.I.soundKit.PlayClip(SceneSound.I.ambulanceGoing2);
        }
    }

    void PlayAmbulanceSirenGoingSound()
    {
        if (gameObject.activeInHierarchy && isGameStarted)
        {
            GameManager.I.soundKit.PlayClip(SceneSound.I.ambulanceSirenGoing);
        }
    }

    void EnableAmbulanceContent()
    {
        characterReceiver.SetActive(true);

        // A character still held when the receiver was hidden is captured again without sound
        // after reactivation.
        Interactable interactable = characterReceiver.GetComponent<CharacterCaptor>().characterCaptured;

        if (interactable != null)
        {
            characterReceiver.GetComponent<CharacterCaptor>().CaptureCharacter(interactable, false);
        }
    }

    void DisableAmbulanceContent()
    {
        characterReceiver.SetActive(false);
    }

    /// <summary>
    /// Set once Playing is reached; nothing here sets it back to false.
    /// </summary>
    bool isGameStarted = false;
    void OnGameStateChanged()
    {
        GameState state = GameManager.I.gameState;

        switch (state)
        {
            case GameState.Playing:
                isGameStarted = true;
                break;
        }
    }
    #endregion

    #region mono
    void Start()
    {
        AmbulanceArriving();

        // Unsubscribed in OnDestroy so GameManager keeps no handler on a destroyed ambulance.
        GameManager.I.gameStateChanged += OnGameStateChanged;
    }

    void OnDestroy()
    {
        GameManager.I.gameStateChanged -= OnGameStateChanged;
    }
    #endregion
}
