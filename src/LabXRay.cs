/*
 * Swaps the X-ray between its lit and neon states as a character is captured or released. The
 * xRayOn clip plays only on capture. Start sets the neon state, so the machine begins idle.
 */
using UnityEngine;

public class LabXRay : MonoBehaviour, ICharacterCaptorEvents {
	public GameObject xRayOn;
	public GameObject xRayNeon;
	
	void Start () {
		xRayOn.SetActive(false);
		xRayNeon.SetActive(true);
	}
	
	void ICharacterCaptorEvents.OnCharacterCaptured(Interactable interactable, bool playSound) {
		xRayOn.SetActive(true);
		xRayNeon.SetActive(false);

		ZenraNia.Singleton<GameManager>.instance.soundKit.PlayClip(ZenraNia.Singleton<SceneSound>.instance.xRayOn);
	}
	void ICharacterCaptorEvents.OnCharacterReleased(Interactable interactable, bool playSound) {
		xRayOn.SetActive(false);
		xRayNeon.SetActive(true);
	}
	void ICharacterCaptorEvents.OnDragCharacterExit(Interactable interactable) {
	}
	void ICharacterCaptorEvents.OnDragCharacterOver(Interactable interactable) {
	}
}
