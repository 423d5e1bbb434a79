using UnityEngine;

/// <summary>
/// What a character is (species, age, gender), where it is held and which of its parts it has.
/// </summary>
public class CharacterProperty : MonoBehaviour {
	public CharacterSpecies characterSpecies;
	public CharacterAge characterAge;
	public CharacterGender characterGender;
	[Space(12)]
	[Header("Containers")]
	public Transform containerMouth;
	public Transform containerHead;

	public CharacterCaptor characterCaptor { get; set; }
	public LocationNavigationController characterLocation { get; set; }

	// Parts a character may lack; each is null when its component is missing.
	public CharacterStateController stateController { get; private set; }
	public CharacterAppearance appearance { get; private set; }
	public CharacterOutfit outfit { get; private set; }
	public CharacterDisease disease { get; private set; }

	#region >========= CORE METHODS[PUBLIC] =========<
	/// <summary>
	/// Called by its location when the location shows again.
	/// </summary>
	public void RestoreCharacterFromDock() {
		gameObject.SetActive(true);
	}
	#endregion
	#region >========= UNITY METHODS[OVERRIDE] =========<
	private void Awake() {
		stateController = GetComponent<CharacterStateController>();
		appearance = GetComponent<CharacterAppearance>();
		outfit = GetComponent<CharacterOutfit>();
		disease = GetComponent<CharacterDisease>();
	}
	private void Start() {
		// Joins the location it was placed in, keeping its parent (it may sit in a captor).
		GetComponentInParent<LocationNavigationController>().AddCharacterToLocation(this, true);
	}
	#endregion
}
