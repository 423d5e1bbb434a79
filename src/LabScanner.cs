/*
 * Runs a timed scan when a character is captured: the stretcher rises and slides in, the scanner
 * effects run for 3.5 seconds, and then the stretcher slides out and lowers. A lock is added to
 * touchDetectorLogicLocker at the start and removed only when the return tween completes, so the
 * touch collider stays disabled for the whole sequence. Only the capture callback acts; the other
 * captor events do nothing.
 */
using UnityEngine;
using DG.Tweening;

public class LabScanner : MonoBehaviour, ICharacterCaptorEvents {

	public Transform labStretcher;
	public GameObject scannerOn;

	public ParticleSystem scannerParticles;

	public LogicLockerCollider touchDetectorLogicLocker;

	private Tween labStretcherYTween;
	private Tween labStretcherZTween;

	void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound) {
		StartTreatment();
	}
	void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound) {
	}
	void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable) {
	}
	void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable) {
	}
	
	private void StartTreatment() {
		touchDetectorLogicLocker.AddLock();
		CancelTweeners();
		// The Z tween waits 0.8 s, so it starts 0.2 s before this 1 s rise ends. StartScanning
		// fires when Z finishes, about 1.8 s after capture.
		labStretcherYTween = labStretcher.DOLocalMoveY(0.4f, 1f).OnStart(PlaySound1);
		labStretcherZTween = labStretcher.DOLocalMoveZ(-1.4f, 1f).SetDelay(0.8f).OnStart(PlaySound2).OnComplete(StartScanning);
	}
	
	private void PlaySound1 () {
		ZenraNia.Singleton<GameManager>.instance.soundKit.PlayClip(ZenraNia.Singleton<SceneSound>.instance.servoArm1);
	}

	private void PlaySound2 () {
		ZenraNia.Singleton<GameManager>.instance.soundKit.PlayClip(ZenraNia.Singleton<SceneSound>.instance.servoArm2);
	}
	
	private void StartScanning() {
		scannerOn.SetActive(true);
		scannerParticles.Play();
		DOVirtual.DelayedCall(3.5f, EndTreatment);

		ZenraNia.Singleton<GameManager>.instance.soundKit.PlayClip(ZenraNia.Singleton<SceneSound>.instance.healerWorking);
	}
	
	private void EndTreatment() {
		scannerOn.SetActive(false);
		scannerParticles.Stop();

		CancelTweeners();
		labStretcherZTween = labStretcher.DOLocalMoveZ(-2.85f, 1f).OnStart(PlaySound2);
		// The return runs in reverse order: Z slides out first, then Y lowers after a 1 s delay.
		// The lock is released about 2 s after EndTreatment starts.
		labStretcherYTween = labStretcher.DOLocalMoveY(0f, 1f).SetDelay(1f).OnStart(PlaySound1).OnComplete(touchDetectorLogicLocker.RemoveLock);
	}
	
	/// <summary>
	/// Stops any stretcher tween still running, so a new pair does not fight an older one over the
	/// same axis.
	/// </summary>
	private void CancelTweeners() {
		if(labStretcherYTween != null)labStretcherYTween.Kill();
		if(labStretcherZTween != null)labStretcherZTween.Kill();
	}
}
