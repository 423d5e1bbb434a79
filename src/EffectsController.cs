/*
 * Shows particle effects from pooled children. Each effect's GameObject holds a set of child
 * instances, and each Show method takes the next child in round-robin order, moves it and
 * activates it. The child is turned off before the move and on again after, so a child that is
 * still active is reused at the new place. Tap, success and smoke positions are screen points
 * projected 12 units along the main camera's ray unless absolute is set. Cure and clothes use the
 * given world point, while infection, confetti and love add fixed offsets to it.
 */
using UnityEngine;
using ZenraNia;

public class EffectsController : Singleton<EffectsController> {

    public GameObject TapParticles;
    public GameObject DustParticles;
    public GameObject SuccessParticles;
    public GameObject LoveParticles;
    public GameObject changeClothesParticles;
    public GameObject cureParticles;
    public GameObject infectionParticles;
    public GameObject ConfettiParticles;
    /// <summary>
    /// Index of the next child for each effect. Each index wraps to 0 at that effect's childCount,
    /// so a pool of 3 cycles 0, 1, 2, 0.
    /// </summary>
    private int numTap = 0;
    private int numDust = 0;
    private int numSuccess = 0;
    private int numLove = 0;
    private int numClothes = 0;
    private int numCure = 0;
    private int numInfection = 0;
    private int numConfetti = 0;

    public void ShowChangeClothesParticles(Vector3 effectPosition) {
        // GetChild needs at least one child. The counter stays below childCount as long as the
        // child count does not shrink at runtime.
        var particlesTransform = changeClothesParticles.transform.GetChild(numClothes);
        particlesTransform.gameObject.SetActive(false);
        particlesTransform.position = effectPosition;
        particlesTransform.gameObject.SetActive(true);
        numClothes++;
        if (numClothes >= changeClothesParticles.transform.childCount) {
            numClothes = 0;
        }
    }
    public void ShowCureParticles(Vector3 effectPosition) {
        var particlesTransform = cureParticles.transform.GetChild(numCure);
        particlesTransform.gameObject.SetActive(false);
        particlesTransform.position = effectPosition;
        particlesTransform.gameObject.SetActive(true);
        numCure++;
        if (numCure >= cureParticles.transform.childCount) {
            numCure = 0;
        }
    }
    public void ShowInfectionParticles(Vector3 effectPosition) {
        // Shifts the effect 0.65 up and 0.4 toward negative z; for example, (0, 1, 0) becomes (0,
        // 1.65, -0.4).
        effectPosition = effectPosition + new Vector3(0.0f, 0.65f, -0.4f);
        var particlesTransform = infectionParticles.transform.GetChild(numInfection);
        particlesTransform.gameObject.SetActive(false);
        particlesTransform.position = effectPosition;
        particlesTransform.gameObject.SetActive(true);
        numInfection++;
        if (numInfection >= infectionParticles.transform.childCount) {
            numInfection = 0;
        }
    }
    public void ShowTapParticles(Vector3 gesturePosition, bool absolute = false) {
        var effectPositionToShow = gesturePosition;
        // When absolute is false, the position is treated as a screen point and converted by
        // CalculateWorldPosition.
        if (!absolute) {
            effectPositionToShow = CalculateWorldPosition(gesturePosition);
        }
        var particlesTransform = TapParticles.transform.GetChild(numTap);
        particlesTransform.gameObject.SetActive(false);
        particlesTransform.position = effectPositionToShow;
        particlesTransform.gameObject.SetActive(true);
        numTap++;
        if (numTap >= TapParticles.transform.childCount) {
            numTap = 0;
        }
    }
    public void ShowSuccessParticles(Vector3 gesturePosition, bool absolute = false) {
        var effectPositionToShow = gesturePosition;
        if (!absolute) {
            effectPositionToShow = CalculateWorldPosition(gesturePosition);
        }
        var particlesTransform = SuccessParticles.transform.GetChild(numSuccess);
        particlesTransform.gameObject.SetActive(false);
        particlesTransform.position = effectPositionToShow;
        particlesTransform.gameObject.SetActive(true);
        numSuccess++;
        if (numSuccess >= SuccessParticles.transform.childCount) {
            numSuccess = 0;
        }
    }
    /// <summary>
    /// Draws from the DustParticles pool and the numDust counter.
    /// </summary>
    public void ShowSmokeParticles(Vector3 gesturePosition, bool absolute = false) {
        var effectPositionToShow = gesturePosition;
        if (!absolute) {
            effectPositionToShow = CalculateWorldPosition(gesturePosition);
        }
        var particlesTransform = DustParticles.transform.GetChild(numDust);
        particlesTransform.gameObject.SetActive(false);
        particlesTransform.position = effectPositionToShow;
        particlesTransform.gameObject.SetActive(true);
        numDust++;
        if (numDust >= DustParticles.transform.childCount) {
            numDust = 0;
        }
    }
    public void ShowConfettiParticles(Vector3 effectPosition) {
        // Raises the effect 0.25 on y and leaves x and z as given.
        effectPosition = effectPosition + new Vector3(0.0f, 0.25f, 0.0f);
        var particlesTransform = ConfettiParticles.transform.GetChild(numConfetti);
        particlesTransform.gameObject.SetActive(false);
        particlesTransform.position = effectPosition;
        particlesTransform.gameObject.SetActive(true);
        numConfetti++;
        if (numConfetti >= ConfettiParticles.transform.childCount) {
            numConfetti = 0;
        }
    }
    public void ShowLoveParticles(Vector3 effectPosition) {
        // Offsets the effect 0.75 up and 0.3 toward negative z; for example, (2, 0, 1) becomes (2,
        // 0.75, 0.7).
        effectPosition = effectPosition + new Vector3(0.0f, 0.75f, -0.3f);
        var particlesTransform = LoveParticles.transform.GetChild(numLove);
        particlesTransform.gameObject.SetActive(false);
        particlesTransform.position = effectPosition;
        particlesTransform.gameObject.SetActive(true);
        numLove++;
        if (numLove >= LoveParticles.transform.childCount) {
            numLove = 0;
        }
    }
    private Vector3 CalculateWorldPosition(Vector3 gesturePosition) {
        // Returns the point 12 world units along the ray through the screen point, so the screen
        // center maps to 12 units straight ahead of Camera.main. A camera tagged MainCamera must
        // exist.
        return Camera.main.ScreenPointToRay(gesturePosition).GetPoint(12.00f);
    }
}
