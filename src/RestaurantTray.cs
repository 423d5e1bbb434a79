using UnityEngine;

/// <summary>
/// A tray whose child storages hold the food put on it.
/// </summary>
public class RestaurantTray : MonoBehaviour {
	#region >========= CORE METHODS[PUBLIC] =========<
	public bool GetIfIsEmpty() {
		var storages = GetComponentsInChildren<ReceiverStorage>(true);
		foreach (var storage in storages) {
			if (storage.storedInteractable != null) {
				return false;
			}
		}
		return true;
	}
	#endregion
}
