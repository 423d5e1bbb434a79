using UnityEngine;

/// <summary>
/// Haircuts are the children of the hair group; one shows at a time.
/// </summary>
public class CharacterAppearance : MonoBehaviour {
	public Transform hairGroup;

	#region >========= CORE METHODS[PUBLIC] =========<
	/// <summary>
	/// Shows the child after the one shown, wrapping to the first; with none shown, the first.
	/// </summary>
	public void ToggleHaircut() {
		int count = hairGroup.childCount;
		int shown = -1;
		for (int i = 0; i < count; i++) {
			if (hairGroup.GetChild(i).gameObject.activeSelf) {
				shown = i;
				break;
			}
		}
		int next = (shown + 1) % count;
		for (int i = 0; i < count; i++) {
			hairGroup.GetChild(i).gameObject.SetActive(i == next);
		}
	}
	#endregion
}
