using DG.Tweening;
using UnityEngine;

/// <summary>
/// Keeps the character's stored state and shows passing states (looking, opening the mouth, eating)
/// on its Animator.
/// </summary>
public class CharacterStateController : MonoBehaviour {
	public CharacterState characterState { get; private set; }
	public bool isOpeningMouth { get; private set; }

	private Animator animator;
	private Tween backToStoredState;

	#region >========= CORE METHODS[PUBLIC] =========<
	/// <summary>
	/// Idle becomes the stored state. Looking and OpeningMouth last until the stored state is set
	/// again; Eating returns to the stored state after a second.
	/// </summary>
	public void SetState(CharacterState state) {
		// Any new state cancels an eating state still waiting to end.
		if (backToStoredState != null) {
			backToStoredState.Kill();
			backToStoredState = null;
		}
		isOpeningMouth = state == CharacterState.OpeningMouth;
		switch (state) {
			case CharacterState.Idle:
				characterState = state;
				break;
			case CharacterState.Eating:
				backToStoredState = DOVirtual.DelayedCall(1f, () => {
					backToStoredState = null;
					SetState(characterState);
				});
				break;
		}
		animator.Play(state.ToString());
	}
	#endregion
	#region >========= UNITY METHODS[OVERRIDE] =========<
	private void Awake() {
		animator = GetComponentInChildren<Animator>();
	}
	#endregion
}
