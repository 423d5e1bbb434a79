/*
 * Animates one background pedestrian in an endless loop. StartAnimation hides the object and
 * rebuilds a random look by toggling child objects and IntroClothes components. After a random
 * delay it calls MoveGo or MoveCome, which place the figure at its start, tween it across, show it
 * again and call StartAnimation on completion. Movement follows goPath/comePath when
 * pathPedestrian is set; otherwise it runs along Z between minZ and maxZ. introClothes is filled
 * in Awake, which Unity runs before Start, so the first StartAnimation already has it.
 */
using DG.Tweening;
using UnityEngine;

public class PedestrianIntro : MonoBehaviour
{
    public Transform hairGroup;
    public Transform eyesGroup;
    public Transform beardGroup;

    [Space(12)]
    [Header("Skin")]
    public Transform neckGroup;
    public Transform headGroup;
    public Transform leftHandsGroup;
    public Transform rightHandsGroup;
    public Transform leftLegsGroup;
    public Transform rightLegsGroup;

    [Space(12)]
    public float timeTravel;
    /// <summary>
    /// Upper bound, in seconds, of the random wait before each walk; 0 starts every walk at once.
    /// </summary>
    public float maxDelay;

    
    [Space(12)]
    [Header("Walking Along A Path")]
    public bool pathPedestrian = false;
    public Vector3[] goPath;
    public Vector3[] comePath;

    [Space(12)]
    [Header("Walking Only Z")]
    public float minZ = 0.0f;
    public float maxZ = 0.0f;

    private IntroClothes[] introClothes;
    /// <summary>
    /// Kept so OnDestroy can cancel a walk that is still waiting to start.
    /// </summary>
    private Tween delayedCall;

    public void StartAnimation()
    {
        SetRandomLook();

        // Integer Random.Range excludes its maximum, so this is 0 or 1 with equal odds.
        int goOrCome = Random.Range(0, 2);
        float randomDelay = Random.Range(0.0f, maxDelay);

        if (goOrCome == 0)
        {
            delayedCall = DOVirtual.DelayedCall(randomDelay, MoveGo);
            return;
        }

        delayedCall = DOVirtual.DelayedCall(randomDelay, MoveCome);
    }

    private void MoveGo()
    {
        if (this.pathPedestrian)
        {
            // Begins at the final point of comePath, where a come walk ends; goPath's own last
            // point is where MoveCome begins.
            transform.position = comePath[comePath.Length - 1];
            // Catmull-Rom curve through the points at linear speed. SetLookAt turns the figure to
            // face 0.01 of the path ahead, with Vector3.back treated as its forward axis.
            transform.DOPath(goPath, timeTravel, PathType.CatmullRom, PathMode.Full3D, 1, Color.green)
                .SetLookAt(0.01f, Vector3.back).SetEase(Ease.Linear).OnComplete(StartAnimation);
        }
        else
        {          
            transform.rotation = Quaternion.Euler(new Vector3(0, 180, 0));
            // A zero-length Z tween places the figure at minZ before the timed walk to maxZ.
            transform.DOMoveZ(minZ, 0.0f);
            transform.DOMoveZ(maxZ, timeTravel).SetEase(Ease.Linear).OnComplete(StartAnimation);
        }
        // Shown only now, after the start is set, because SetRandomLook left it inactive through
        // the delay.
        gameObject.SetActive(true);
    }

    private void MoveCome()
    {

        if (this.pathPedestrian)
        {
            transform.position = goPath[goPath.Length - 1];
            transform.DOPath(comePath, timeTravel, PathType.CatmullRom, PathMode.Full3D, 1, Color.red)
                .SetLookAt(0.01f, Vector3.back).SetEase(Ease.Linear).OnComplete(StartAnimation);
        }
        else
        {
            transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            transform.DOMoveZ(maxZ, 0.0f);
            transform.DOMoveZ(minZ, timeTravel).SetEase(Ease.Linear).OnComplete(StartAnimation);
        }
        gameObject.SetActive(true);
    }

    private void SetRandomLook()
    {
        // Hiding first keeps the outfit swap and the wait before walking out of view.
        this.gameObject.SetActive(false);       
        int manOrWoman = Random.Range(0, 2); // 0 man, 1 woman
        int skinNum = Random.Range(0, 3);
        int eyes = Random.Range(0, eyesGroup.childCount);
        int clothesIndex = Random.Range(0, introClothes.Length);
        int beardIndex = Random.Range(0, beardGroup.childCount);
        // Men draw hair 0–5; women are redrawn below to 6–11 and always get beard index 0.
        int hairIndex = Random.Range(0, 6);
        int hairType = Random.Range(0, 3);

        if (manOrWoman == 1)
        {
            beardIndex = 0;
            hairIndex = Random.Range(6, 12);
        }

        // Skin 2 forces hair variant 2. hairType also picks which sub-child of the active beard is
        // shown.
        if (skinNum == 2)
            hairType = 2;

        // Redraws until the clothes suit the gender: the inner loop repeats for men until
        // isManClothes, the outer for women until isWomanClothes. At least one matching
        // IntroClothes component must exist for the draw to end.
        do
        {
            do
            {
                clothesIndex = Random.Range(0, introClothes.Length);
            } while (!introClothes[clothesIndex].isManClothes && manOrWoman == 0);
        } while (!introClothes[clothesIndex].isWomanClothes && manOrWoman == 1);


        for (int i = 0; i < hairGroup.childCount; i++)
        {
            bool childIsActive = (i == hairIndex);
            hairGroup.GetChild(i).gameObject.SetActive(childIsActive);

            if (childIsActive)
            {
                for (int h = 0; h < hairGroup.GetChild(i).childCount; h++)
                {
                    hairGroup.GetChild(i).GetChild(h).gameObject.SetActive((h == hairType));
                }
            }
        }

        for (int i = 0; i < beardGroup.childCount; i++)
        {
            bool childIsActive = (i == beardIndex);
            beardGroup.GetChild(i).gameObject.SetActive(childIsActive);

            if (childIsActive)
            {
                for (int b = 0; b < beardGroup.GetChild(i).childCount; b++)
                {
                    beardGroup.GetChild(i).GetChild(b).gameObject.SetActive((b == hairType));
                }
            }
        }

        // Each skin group needs at least three children, one per skin index 0–2; only the one
        // equal to skinNum stays active.
        for (int i = 0; i < 3; i++)
        {
            neckGroup.GetChild(i).gameObject.SetActive((i == skinNum));
            headGroup.GetChild(i).gameObject.SetActive((i == skinNum));
            leftHandsGroup.GetChild(i).gameObject.SetActive((i == skinNum));
            rightHandsGroup.GetChild(i).gameObject.SetActive((i == skinNum));
            leftLegsGroup.GetChild(i).gameObject.SetActive((i == skinNum));
            rightLegsGroup.GetChild(i).gameObject.SetActive((i == skinNum));

            // The first two children of every head variant are switched on for men and off for
            // women.
            if(manOrWoman == 0)
            {
                headGroup.GetChild(i).GetChild(0).gameObject.SetActive(true);
                headGroup.GetChild(i).GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                headGroup.GetChild(i).GetChild(0).gameObject.SetActive(false);
                headGroup.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }
        }

      


        for (int i = 0; i < eyesGroup.childCount; i++)
        {
            eyesGroup.GetChild(i).gameObject.SetActive((i == eyes));
        }


        for (int i = 0; i < introClothes.Length; i++)
        {
            introClothes[i].SetVisible(i == clothesIndex);
        }

    }

    void OnDestroy()
    {
        // Kills the tweens on this transform and the pending delayed call, so neither fires on a
        // destroyed object.
        transform.DOKill();
        if (delayedCall != null)
            delayedCall.Kill();
    }

    void Awake()
    {
        this.introClothes = GetComponents<IntroClothes>();
    }

    void Start()
    {
        StartAnimation();
    }
}
