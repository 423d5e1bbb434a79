/*
 * Lights the microscope screen that matches a stored MicroscopePlate: numPlate 0, 1 or 2 lights
 * screen 1, 2 or 3. All screens are switched off at Start, on release and before each store, so at
 * most one is lit. An item without a plate, or with any other number, leaves them all off.
 */
using UnityEngine;

public class MicroscopeStorage : MonoBehaviour, IStorageEvent {

	public GameObject microscopeScreen1;
	public GameObject microscopeScreen2;
	public GameObject microscopeScreen3;

	void IStorageEvent.OnReleasedInteractable(Interactable interactable) {
		SetScreensOff();
	}

	void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart) {
		SetScreensOff();
		MicroscopePlate microscopePlate = interactable.GetComponent<MicroscopePlate>();
		if(microscopePlate != null) {
			if(microscopePlate.numPlate == 0) {
				microscopeScreen1.SetActive(true);
			}
			else if(microscopePlate.numPlate == 1) {
				microscopeScreen2.SetActive(true);
			}
			else if(microscopePlate.numPlate == 2) {
				microscopeScreen3.SetActive(true);
			}
		}
	}

	private void SetScreensOff () {
		microscopeScreen1.SetActive(false);
		microscopeScreen2.SetActive(false);
		microscopeScreen3.SetActive(false);
	}

	private void Start () {
		SetScreensOff();
	}
}
