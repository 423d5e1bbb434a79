using UnityEngine;
using ZenraNia;

/// <summary>
/// An infected character carries a virus that the healer releases when it cures it.
/// </summary>
public class CharacterDisease : MonoBehaviour {
	public bool isInfected;
	public GameObject virus;

	#region >========= CORE METHODS[PUBLIC] =========<
	public void CureInfectionAndReleaseVirusAtPosition(Vector3 position) {
		isInfected = false;
		Singleton<EffectsController>.instance.ShowCureParticles(transform.position);
		virus.transform.position = position;
		virus.SetActive(true);
	}
	#endregion
	#region >========= UNITY METHODS[OVERRIDE] =========<
	private void Start() {
		if (isInfected) {
			Singleton<EffectsController>.instance.ShowInfectionParticles(transform.position);
		}
	}
	#endregion
}
