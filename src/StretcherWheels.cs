using DG.Tweening;
using UnityEngine;

/// <summary>
/// Folds the stretcher's wheels in while it is stored and out again when it is taken.
/// </summary>
public class StretcherWheels : MonoBehaviour {
	public Transform[] wheels;

	#region >========= CORE METHODS[PUBLIC] =========<
	public void FoldWheels() {
		foreach (var wheel in wheels) {
			wheel.DOKill();
			// A quarter turn lays each wheel leg under the stretcher.
			wheel.DOLocalRotate(new Vector3(90f, 0f, 0f), 0.3f);
		}
	}
	public void UnfoldWheels() {
		foreach (var wheel in wheels) {
			wheel.DOKill();
			wheel.DOLocalRotate(Vector3.zero, 0.3f);
		}
	}
	#endregion
}
