/*
 * Reacts to colored flasks dragged over a beaker. When a flask that differs from the last one
 * hovers, it plays its pour animation and the beaker takes the flask's color index as content.
 */
using UnityEngine;

public class LabBeakerFlasketReceiver : ReceiverReaction
{
    public LabBeaker beaker;

    /// <summary>
    /// Holds the last flask that poured. The same flask pours again only after a different flask
    /// has poured, because nothing here clears this field.
    /// </summary>
    LabFlask labFlask;

    public override bool CheckReactionConditions (Interactable interactable)
    {
        return interactable.interactableType == InteractableType.LabColoredFlasket;
    }

    public override bool OnDragOver (Interactable interactable, bool isCapturedByOtherReceiver = false)
    {
        // Returns true only when a new pour happened. Any other interactable type, a missing
        // LabFlask component or a repeat of the same flask returns false.
        if (interactable.interactableType != InteractableType.LabColoredFlasket) return false;

        LabFlask flask = interactable.GetComponent<LabFlask> ();

        if (flask != null && labFlask != flask)
        {
            labFlask = flask;
            flask.ShowServingAnimation ();
			beaker.SetContent (flask.flasketColor);
			return true;
		}
		return false;
    }

	public override void OnDragExit (Interactable interactable)
	{
		// The exit and both drop handlers only clear interactableToReact when it matches, and none
		// of them resets labFlask.
		if (interactable == interactableToReact)
		{
			interactableToReact = null;
		}
    }

    public override bool OnDropOver(Interactable interactable)
    {
        if (interactable == interactableToReact)
        {
            interactableToReact = null;
        }
        return false;
	}

	public override void OnDropWithoutReaction(Interactable interactable)
	{
		if (interactable == interactableToReact)
		{
			interactableToReact = null;
		}
    }
}
