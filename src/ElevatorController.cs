/*
 * Drives one floor's elevator: the door tweens, the floor indicator and the tutorial audio, all
 * triggered by navigation events subscribed in Awake. When navigation ends at this controller's
 * location, the ElevatorContent is moved here. If the elevator last stopped elsewhere, a floor
 * sound plays, the elevator's position resets, the doors open and this floor is recorded as
 * lastElevatorFloor. When the location becomes visible while the elevator is elsewhere, the doors
 * are snapped shut. Each tutorial clip is attempted at most once per instance, and the second is
 * also kept from repeating through PlayerPrefs.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class ElevatorController : MonoBehaviour {
    #region >========= UNITY INSPECTOR REFERENCES =========<
    public AudioClip audioClip1;
    public AudioClip audioClip2;
    [Space(12)]
    [Header("Elevator Doors")]
    public Transform leftDoor;
    public Transform rightDoor;
    [Space(12)]
    [Header("Elevator Content")]
    public ElevatorContent elevatorContent;
    [Space(12)]
    [Header("Elevator Buttons")]
    public int floorNum;
    public Transform elevatorOnButton;
    public GameObject[] elevatorOffButtons;
    /// <summary>
    /// Static, so a single selected floor index is shared by every instance;
    /// NavigationMovementStarted uses it to index elevatorOffButtons.
    /// </summary>
    public static int selectedFloorNum;

    #endregion
    public void OpenDoors() {
        // The doors slide to x = -1.77 and x = 1.77 over 0.7 s; CloseDoors tweens them back to x =
        // 0.
        leftDoor.DOLocalMoveX(-1.77f, 0.7f).SetEase(Ease.OutQuad);
        rightDoor.DOLocalMoveX(1.77f, 0.7f).SetEase(Ease.OutQuad);
        // The clip is queued only while the tutorial source is silent. If that source is playing,
        // the flag stays true and a later opening can try again.
        if (isFirstPlayAudio1
            && !GameManager.instance.soundKit.TorturialAudio.isPlaying) {
            // Invoke looks up the method by name, so AudioPlay1 must keep this exact name.
            Invoke("AudioPlay1", 2.5f);
            isFirstPlayAudio1 = false;
        }
    }
    public void AudioPlay1() {
        if (SceneSound.instance.Yindao3) {
            GameManager.instance.soundKit.PlayClip(SceneSound.instance.Yindao3, GameManager.instance.soundKit.TorturialAudio);
        }
    }
    public void AudioPlay2() {
        // HasPlayDianti is stored in PlayerPrefs, so this clip stays suppressed across sessions
        // once played.
        if (PlayerPrefs.GetInt("HasPlayDianti", 0) == 0) {
            if (SceneSound.instance.YindaoDianti) {
                GameManager.instance.soundKit.PlayClip(SceneSound.instance.YindaoDianti, GameManager.instance.soundKit.TorturialAudio);
                PlayerPrefs.SetInt("HasPlayDianti", 1);
            }
        }
    }
    public void CloseDoors() {
        leftDoor.DOLocalMoveX(0, 0.7f).SetEase(Ease.OutQuad);
        rightDoor.DOLocalMoveX(0, 0.7f).SetEase(Ease.OutQuad);
    }
    private void NavigationMovementStarted(float transitionDuration) {
        // Moves the lit button onto the off button at selectedFloorNum, so the index must lie
        // within elevatorOffButtons.
        elevatorOnButton.localPosition = elevatorOffButtons[selectedFloorNum].transform.localPosition;
        if (isFirstPlayAudio2 && !GameManager.instance.soundKit.TorturialAudio.isPlaying) {
            AudioPlay2();
            isFirstPlayAudio2 = false;
        }
    }
    private void NavigationMovementEnded() {
        if (SceneNavigationController.instance.actualLocation == locationController) {
            elevatorContent.SetElevatorInLocation(locationController, leftDoor.parent);
            // The elevator is reparented on every arrival here, but the sound, position reset and
            // door opening run only when it came from another floor.
            if (elevatorContent.lastElevatorFloor != locationController && SceneNavigationController.instance.actualLocation == locationController) {
                PlayOnFloorSound();
                elevatorContent.ResetElevatorPosition();
                OpenDoors();
                elevatorContent.lastElevatorFloor = locationController;
            }
        }
    }
    private void LocationBecameVisible() {
        if (elevatorContent.lastElevatorFloor != locationController) {
            // Closes both doors instantly while keeping their y and z, so a floor the elevator is
            // not at shows shut doors.
            leftDoor.localPosition = new Vector3(0, leftDoor.localPosition.y, leftDoor.localPosition.z);
            rightDoor.localPosition = new Vector3(0, rightDoor.localPosition.y, rightDoor.localPosition.z);
        }
    }
    private void LocationEntered() {

    }
    private void PlayOnFloorSound() {
        GameManager.instance.soundKit.PlayClip(SceneSound.instance.elevatorOnFloor);
    }

    #region >========= UNITY METHODS[OVERRIDE] =========<
    private LocationNavigationController locationController;
    void Awake() {
        locationController = GetComponent<LocationNavigationController>();
        SceneNavigationController.instance.navigationMovementStarted += NavigationMovementStarted;
        SceneNavigationController.instance.navigationMovementEnded += NavigationMovementEnded;
        locationController.locationBecameVisible += LocationBecameVisible;
        locationController.locationEntered += LocationEntered;
    }

    #endregion
    private bool isFirstPlayAudio1 = true;
    private bool isFirstPlayAudio2 = true;
}
