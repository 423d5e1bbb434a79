using UnityEngine;

/// <summary>
/// The bowl: a kibble dispenser held over it pours.
/// </summary>
public class KibbleDispenserReceiver : ReceiverReaction
{
	public override bool CheckReactionConditions(Interactable interactable)
	{
		return interactable.GetComponent<KibbleDispenser>() != null;
	}

	/// <summary>
	/// Starts the pour only while the dispenser is not already showing it, so repeated drag events
	/// don't restart the tilt.
	/// </summary>
	public override bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false)
	{
		if (interactable == interactableToReact)
		{
			KibbleDispenser kibbleDispenser = interactable.GetComponent<KibbleDispenser>();
			if (!kibbleDispenser.isShowingAnimation)
			{
				kibbleDispenser.ShowDispenseAnimation();
				return true;
			}
		}
		return false;
	}
}
