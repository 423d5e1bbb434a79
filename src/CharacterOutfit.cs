using UnityEngine;

/// <summary>
/// Wears one OutfitProperty at a time by hanging its parts on the character's bones.
/// </summary>
public class CharacterOutfit : MonoBehaviour {
	public bool isAllowedToChangeOutfit = true;
	public OutfitProperty startingOutfit;
	[Space(12)]
	[Header("Bones")]
	public Transform sleeveLeft;
	public Transform sleeveRight;
	public Transform sleeveLeftDw;
	public Transform sleeveRightDw;
	public Transform head;
	public Transform bodyUp;
	public Transform pelvis;
	public Transform legUpLeft;
	public Transform legUpRight;
	public Transform legDownLeft;
	public Transform legDownRight;
	[Space(12)]
	[Header("Torso")]
	public GameObject torso;

	private OutfitProperty wornOutfit;

	#region >========= CORE METHODS[PUBLIC] =========<
	/// <summary>
	/// Puts the outfit's parts on the bones and hides its loose item; the outfit worn before drops
	/// out beside the character. isStart marks the starting outfit put on at Start, when nothing is
	/// worn yet.
	/// </summary>
	public void ChangeOutfit(OutfitProperty outfit, bool isStart) {
		HangPart(outfit.sleeveLeft, sleeveLeft);
		HangPart(outfit.sleeveRight, sleeveRight);
		HangPart(outfit.sleeveLeftDw, sleeveLeftDw);
		HangPart(outfit.sleeveRightDw, sleeveRightDw);
		HangPart(outfit.head, head);
		HangPart(outfit.bodyUp, bodyUp);
		HangPart(outfit.pelvis, pelvis);
		HangPart(outfit.legUpLeft, legUpLeft);
		HangPart(outfit.legUpRight, legUpRight);
		HangPart(outfit.legDownLeft, legDownLeft);
		HangPart(outfit.legDownRight, legDownRight);
		outfit.gameObject.SetActive(false);
		torso.SetActive(outfit.showTorso);
		var outfitBefore = wornOutfit;
		wornOutfit = outfit;
		if (outfitBefore != null && outfitBefore != outfit) {
			outfitBefore.ReleaseInteractable(transform.position);
		}
	}
	#endregion
	#region >========= CORE METHODS[PRIVATE] =========<
	private void HangPart(Transform part, Transform bone) {
		if (part == null || bone == null) {
			return;
		}
		part.SetParent(bone, false);
		part.localPosition = Vector3.zero;
		part.localRotation = Quaternion.identity;
	}
	#endregion
	#region >========= UNITY METHODS[OVERRIDE] =========<
	private void Start() {
		if (startingOutfit != null) {
			ChangeOutfit(startingOutfit, true);
		}
	}
	#endregion
}
