/*
 * Animates the title screen. Start waits 2.3 seconds and then runs Opening, which clears firstShow
 * and calls Show. Before that, Show only resets and activates the screen, leaving its elements at
 * zero scale or zero alpha. Once opened, Show pops in the heart and the hospital, drops and fades
 * in the stories, and fades in the play button, while Update adds continuous idle motion.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameTitleController : MonoBehaviour {
    public GameObject secondDayReward;
    public RectTransform heartTransform;
    public RectTransform centralHopsital;
    public RectTransform storiesTransform;
    public Image storiesImage;

    public Image buttonPlayImage;
    public RectTransform buttonPlayTransform;
    private bool firstShow = true;

    public void Show()
    {
        ResetAll();
        gameObject.SetActive(true);
        if (firstShow)
        {
            return;
        }
        // The heart's pop-in ends by starting Pump, a loop that ResetAll stops with DOKill.
        heartTransform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.2f).OnComplete(Pump);
        centralHopsital.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        storiesTransform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutQuad).SetDelay(0.5f);
        storiesTransform.DOLocalJump(new Vector3(0, -220, 0), 20f, 1, 0.4f, false).SetEase(Ease.OutQuad).SetDelay(0.5f);
        storiesImage.DOFade(1, 0.3f).SetEase(Ease.OutQuad).SetDelay(0.5f);
        buttonPlayImage.DOFade(1, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.8f);
    }

    private void ResetAll()
    {
        heartTransform.DOKill();
        centralHopsital.localScale = Vector3.zero;
        heartTransform.localScale = Vector3.zero;
        // Both images take the stories image colour at alpha 0, and the fades in Show bring them
        // back to 1.
        Color temp = storiesImage.color;
        temp.a = 0;
        storiesImage.color = temp;
        storiesTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        buttonPlayImage.color = temp;
    }
    
    private void Pump()
    {
        heartTransform.DOScale(new Vector3(1.02f, 0.98f, 1f), 0.5f);
        // Squash and then stretch, 0.5 seconds each; the completion of the second tween restarts
        // the cycle, so each beat takes one second.
        heartTransform.DOScale(new Vector3(0.98f, 1.02f, 1f), 0.5f).SetDelay(0.5f).OnComplete(Pump);
    }

    void Update()
    {
        // The stories sway by ±2 degrees, the hospital bobs between y 64 and 76, and the play
        // button pulses by 2%.
        storiesTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 2 * Mathf.Sin(3f * Time.time)));

        centralHopsital.localPosition = new Vector3(0, 70f + 6f * Mathf.Cos(1.5f * Time.time), 0);
        buttonPlayTransform.localScale = new Vector3(1 + 0.02f * Mathf.Cos(8f * Time.time), 1 - 0.02f * Mathf.Cos(8f * Time.time), 1);
    }

    void Opening()
    {
        firstShow = false;
        Show();
    }

    private void OnEnable()
    {
        if (PlayerPrefs.GetInt("HaveGetSecond", 0) == 0)
        {
        }
    }
    
    void Start()
    {
        DOVirtual.DelayedCall(2.3f, Opening);
    }
}
