/*
 * Shows and hides a locked-content overlay. Showing hides the menu button and character dock, pops
 * the lock and circle from zero to 1.1 scale, and fades the background to half. The two icons then
 * pulse without end. Hiding reverses this, and when the fade-out ends it resets both scales and
 * deactivates its own GameObject. Every entry point first kills the tweens it replaces, so a show
 * and a hide never animate the same targets at once.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LockFullVersion : MonoBehaviour {

	public Image Background;
	public RectTransform lockTransform;
	public RectTransform circleTransform;

	private Tweener lockTweener;
	private Tweener circleTweener;
	private Tweener fadeTweener;

	public void ShowLockFullVersion () {
		ZenraNia.Singleton<GameUIManager>.instance.MenuButton.SetActive(false);
		ZenraNia.Singleton<GameUIManager>.instance.characterSelectionDock.slider.HideDockAnimated();
		if(lockTweener != null)lockTweener.Kill();
		if(circleTweener != null)circleTweener.Kill();
		if(fadeTweener != null)fadeTweener.Kill();

		lockTransform.localScale = Vector3.zero;
		circleTransform.localScale = Vector3.zero;

		lockTweener = lockTransform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.3f).SetEase(Ease.OutSine);
		// Only the circle's completion starts the pulse. Both scale tweens last 0.3 s, so they
		// finish together.
		circleTweener = circleTransform.DOScale(new Vector3(1.1f, 1.1f, 1), 0.3f).SetEase(Ease.OutSine).OnComplete(StartAnimLock);
		fadeTweener = Background.DOFade(0.5f, 0.3f).SetEase(Ease.OutQuint);
	}

	public void HideLockFullVersion () {
		ZenraNia.Singleton<GameUIManager>.instance.MenuButton.SetActive(true);
		ZenraNia.Singleton<GameUIManager>.instance.characterSelectionDock.slider.ShowDockAnimated();
		if(lockTweener != null)lockTweener.Kill();
		if(circleTweener != null)circleTweener.Kill();
		if(fadeTweener != null)fadeTweener.Kill();

		lockTweener = lockTransform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.OutExpo);
		circleTweener = circleTransform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.OutExpo);
		fadeTweener = Background.DOFade(0, 0.2f).SetEase(Ease.OutQuint).OnComplete(DisableGameObjectAndResumePlaying);
	}

	private void ResetTweener () {
		if(lockTweener != null)lockTweener.Kill();
		if(circleTweener != null)circleTweener.Kill();
		if(fadeTweener != null)fadeTweener.Kill();
		lockTransform.localScale = Vector3.zero;
		circleTransform.localScale = Vector3.zero;
	}

	private void StartAnimLock () {
		if(lockTweener != null)lockTweener.Kill();
		if(circleTweener != null)circleTweener.Kill();
		// Yoyo with -1 loops makes each icon bounce between 1.1 and 1 in x and y without end. The
		// circle starts 0.2 s later, so the two pulse out of step.
		lockTweener = lockTransform.DOScale(Vector2.one, 0.6f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo);
		circleTweener = circleTransform.DOScale(Vector2.one, 0.6f).SetEase(Ease.InOutSine).SetLoops(-1, LoopType.Yoyo).SetDelay(0.2f);
	}

	private void DisableGameObjectAndResumePlaying () {
		// Resetting scales to zero means the next show always pops in from nothing.
		ResetTweener();
		gameObject.SetActive(false);
	}
}
