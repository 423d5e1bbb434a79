/*
 * Plays the short move from the hospital exterior into the lobby. Start hides the dock.
 * ShowIntroduction then starts parallel DOTween animations that open the doors, lift the facade,
 * fade the splash and move the camera. When the left door tween starts, the starting location is
 * shown and the door sound plays. When the 0.6 s camera Y move finishes, the UI bars and dock are
 * restored and the introduction objects are destroyed.
 */
using ZenraNia;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Introduction : MonoBehaviour
{
    public GameObject Splash;
    public Transform cameraTransform;

    [Space (12)]
    [Header ("Dock")]
    public CharacterSelectionDockSlider dockSlider;

    [Space (12)]
    [Header ("Introduction Group")]
    public GameObject introductionGroup;

    [Space (12)]
    [Header ("Hospital")]
    public Transform hospitalFacade;
    public Transform hospitalDoorL;
    public Transform hospitalDoorR;

    [Space (12)]
    [Header ("AudioClips")]
    public AudioClip closeDoorClip;

    [Space (12)]
    [Header ("Starting Location After Introduction")]
    public LocationNavigationController startingLocationAfterIntroduction;

    Vector3[] adult1Path =
    {
        new Vector3(-0.75f, 0, -4),
        new Vector3(-3f, 0f, -6),
        new Vector3(-3.5f, 0f, -7),
        new Vector3(-3.5f, 0f, -8)
    };

    Vector3[] adult2Path =
    {
        new Vector3(0.75f, 0f, -4),
        new Vector3(-1.5f, 0f, -6),
        new Vector3(-2f, 0, -7),
        new Vector3(-2f, 0f, -8)
    };

    Vector3[] kidPath =
    {
        new Vector3(0f, 0, -5),
        new Vector3(-2.3f, 0f, -7),
        new Vector3(-2.75f, 0f, -8),
        new Vector3(-2.75f, 0f, -9)
    };

    Vector3[] camPath =
    {
        new Vector3(27, 2, -22.5f),
        new Vector3(9.8f, 2.5f, -23.5f),
        new Vector3(0, 3.2f, -16.5f),
        new Vector3(0, 5, -9.7f),
    };

    float introLightKnobPosition = 1f;

    public void ShowIntroduction ()
    {
        Singleton<GameUIManager>.instance.ShowGameIntroBars ();

        // The doors open in 0.05 s after a 0.4 s delay. The lobby is shown as the left door
        // starts, while the splash fades out over the same 0.4 to 0.8 s window.
        hospitalDoorL.DOLocalMoveX (-3.9f, 0.05f).SetDelay (0.4f).OnStart (() => ShowLobby());
        hospitalDoorR.DOLocalMoveX (3.9f, 0.05f).SetDelay (0.4f);
        hospitalFacade.DOLocalMoveY (6, 0.1f).SetDelay (0.43f);
        // EndIntroduction runs when this 0.6 s move ends, while the splash fade (0.4 s delay plus
        // 0.4 s) continues until 0.8 s.
        cameraTransform.DOLocalMoveY (10f, 0.6f).OnComplete (() => EndIntroduction());
        cameraTransform.DOLocalMoveX (0f, 0.4f);
        cameraTransform.DOLocalMoveZ (-9.7f, 0.4f).SetDelay (0.2f);
        cameraTransform.DOLocalRotate (new Vector3 (15f, 0, 0), 0.4f);
        // The two rotations are chained by delay: 15° over the first 0.4 s, then 22° from 0.4 s to
        // 0.6 s, so they never run at the same time.
        cameraTransform.DOLocalRotate (new Vector3 (22f, 0, 0), 0.2f).SetDelay (0.4f);
        Splash.GetComponent<Image>().DOFade (0f, 0.4f).SetDelay (0.4f);
    }

    void ShowLobby ()
    {
        Singleton<SceneNavigationController>.instance.ShowStartingLocation (startingLocationAfterIntroduction);
        Singleton<GameManager>.instance.soundKit.PlayClip (closeDoorClip);
    }

    void EndIntroduction ()
    {
        Singleton<GameUIManager>.instance.HideGameIntroBars ();
        dockSlider.ShowDockAfterIntroduction();

        // After this the group no longer exists, so a later ShowIntroduction call could not show
        // it again.
        Destroy (introductionGroup);

        Singleton<SceneNavigationController>.instance.ActualLocationEntered ();
    }

    void Start ()
    {
        dockSlider.HideDockForIntroduction ();
    }
}
