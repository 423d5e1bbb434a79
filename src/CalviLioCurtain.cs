/*
 * Drives a full-screen transition curtain with DOTween. Start poses the curtain in its covering
 * state. Hide fades out the logo and star background, then spins and scales the curtain group out
 * of view and deactivates it. Show reverses that and calls back once the logo is opaque again.
 * isAnimating is set by Show and cleared only when Hide's tweens finish, so a Show that arrives
 * before then is ignored.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CalviLioCurtain : MonoBehaviour
{
    public RectTransform curtainRootGroup;
    public Image starBackground;
    public Image logo;

    public Image[] partsToBeColored;

    /// <summary>
    /// When false, ChangeColor returns at once and every listed part keeps its current colour.
    /// </summary>
    public bool randomColor;

    private bool isAnimating = false;
    /// <summary>
    /// Static, so the colour position is shared by every curtain instance and carries over between
    /// scene loads.
    /// </summary>
    private static int colorIndex;
    /// <summary>
    /// Eight RGB rows, each channel written as a 0–255 value divided by 255 to fit Unity's 0–1
    /// Color range.
    /// </summary>
    private float[,] curtainColors = { 
        { 255.0f/255.0f, 209.0f/255.0f, 0.0f/255.0f }, 
        { 255.0f / 255.0f, 135.0f / 255.0f, 50.0f / 255.0f },
        { 250.0f / 255.0f, 65.0f / 255.0f, 50.0f / 255.0f },
        { 255.0f / 255.0f, 80.0f / 255.0f, 180.0f / 255.0f },
        { 140.0f / 255.0f, 110.0f / 255.0f, 200.0f / 255.0f },
        { 0.0f / 255.0f, 200.0f / 255.0f, 255.0f / 255.0f },
        { 50.0f / 255.0f, 225.0f / 255.0f, 200.0f / 255.0f },
        { 190.0f / 255.0f, 222.0f / 255.0f, 70.0f / 255.0f },
    };

    public void Show(System.Action afterShow)
    {
        if (isAnimating)
            return;

        ChangeColor(false);
        this.curtainRootGroup.gameObject.SetActive(true);
        isAnimating = true;
        curtainRootGroup.DOLocalRotate(Vector3.zero, 0.6f).SetEase(Ease.InOutQuint);
        curtainRootGroup.DOScale(Vector3.one, 0.6f).SetEase(Ease.InOutQuint);
        curtainRootGroup.DOLocalMove(new Vector3(0, 86, 0), 0.6f).SetEase(Ease.InOutQuint);
        starBackground.DOFade(1.0f, 0.2f).SetDelay(0.5f).SetEase(Ease.InOutQuad);
        // afterShow runs from the logo fade's completion, 0.7 s after the call (0.5 s delay plus
        // 0.2 s fade). By then the 0.6 s curtain tweens have also ended.
        logo.DOFade(1.0f, 0.2f).SetDelay(0.5f).SetEase(Ease.InOutQuad).OnComplete(() => afterShow());
    }

    /// <summary>
    /// Not gated by isAnimating, so it can start while Show's tweens are still running.
    /// </summary>
    public void Hide(AsyncOperation sceneLoader = null)
    {
        starBackground.DOFade(0.0f, 0.2f).SetEase(Ease.InOutQuad);
        logo.DOFade(0.0f, 0.2f).SetEase(Ease.InOutQuad);

        // The curtain grows 20 times in landscape, or 28 times when the screen is taller than
        // wide.
        float scale = 20.0f;

        //With Portrait Mode, some screen sizes don't cover very well
        if (Screen.height > Screen.width)
            scale = 28.0f;

        curtainRootGroup.DOLocalRotate(new Vector3(0, 0, 90), 0.6f).SetEase(Ease.InOutQuad).SetDelay(0.2f);
        curtainRootGroup.DOScale(new Vector3(scale, scale, 1), 0.6f).SetEase(Ease.InOutQuad).SetDelay(0.2f);
        curtainRootGroup.DOLocalMove(Vector3.zero, 0.6f).SetEase(Ease.InOutQuad)
            .SetDelay(0.2f).OnComplete(AfterHide);

        // The loader may activate its scene as soon as Hide is called, not when the curtain tweens
        // end.
        if (sceneLoader != null)
            sceneLoader.allowSceneActivation = true;
    }

    public void HideWithDelay()
    {
        DelayedHide(1.0f);
    }

    void DelayedHide(float waitTime)
    {
        
        // A DOTween sequence holding only a wait and a callback serves as a timer. Hide gets no
        // scene loader from here.
        DOTween.Sequence().AppendInterval(waitTime).AppendCallback(() => Hide());
    }

    void AfterHide()
    {
        curtainRootGroup.gameObject.SetActive(false);
        isAnimating = false;
    }

    void SetStartPosition()
    {
        this.curtainRootGroup.rotation = Quaternion.AngleAxis(0.0f, Vector3.forward);
        curtainRootGroup.localScale = new Vector2(1, 1);
        curtainRootGroup.localPosition = new Vector3(0, 86, 0);

        starBackground.color = new Color(1, 1, 1, 1);
    }

    void ChangeColor(bool isFirstTime)
    {
        if (randomColor == false)
            return;

        // isFirstTime keeps the index where it is, so Start shows the current colour; every call
        // from Show advances it by one.
        if(isFirstTime == false)
            colorIndex += 1;
        // Wraps past the last colour back to index 0, e.g. 8 becomes 0.
        if (colorIndex >= curtainColors.GetLength(0))
            colorIndex = 0;

        foreach (Image partToBeColored in this.partsToBeColored)
            partToBeColored.color = new Color(curtainColors[colorIndex, 0], curtainColors[colorIndex, 1],
                curtainColors[colorIndex, 2]);
    }

    void Start()
    {
        curtainRootGroup.localPosition = Vector3.zero;
        curtainRootGroup.gameObject.SetActive(true);

        // Matches the pose Show ends on: no rotation, unit scale, position (0, 86, 0) and an
        // opaque star background.
        SetStartPosition();
        ChangeColor(true);
    }
}
