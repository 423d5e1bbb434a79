/*
 * Loading overlay that fades its background to half opacity and spins three gears while isLoading
 * is true. Show and Close set that flag and kill any running background fade before starting a new
 * 0.3 s one. They then call the base window's Show or Close.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingWindow : PopupUIManagerWindowBase {

	public CanvasGroup loadingWindowCanvasGroup;
	public UnityEngine.UI.Image background;
	public RectTransform gear1;
	public RectTransform gear2;
	public RectTransform gear3;
	private Vector3 rotDelta = new Vector3(0, 0, 3);
	public bool isLoading { get; private set; }

	public void Show() {
		isLoading = true;
		background.DOKill();
		background.DOFade(0.5f, 0.3f).SetEase(Ease.OutQuad);
		Show(false, 0.0f);
	}
	
	public void Close() {
		isLoading = false;
		background.DOKill();
		background.DOFade(0, 0.3f).SetEase(Ease.OutQuad);
		Close(false, 0.0f);
	}

	private void Update() {
		if(isLoading) {
			// Each gear turns 3 degrees per frame, so the speed follows the frame rate. Gear 2
			// turns opposite to gears 1 and 3.
			gear1.localRotation = Quaternion.Euler(gear1.localRotation.eulerAngles + rotDelta);
			gear2.localRotation = Quaternion.Euler(gear2.localRotation.eulerAngles - rotDelta);
			gear3.localRotation = Quaternion.Euler(gear3.localRotation.eulerAngles + rotDelta);
		}
	}
}
