/*
 * Accepts only restaurant trays that are empty. On drop it disposes the tray if the tray has a
 * disposable component.
 */
using UnityEngine;

public class TrayReceiver : ReceiverReaction {
    
    public override bool CheckReactionConditions(Interactable interactable)
    {
        // Only interacts with restaurant trays
        if (interactable.interactableType != InteractableType.RestaurantTray)
            return false;

        // Only interacts with empty trays
       if(!interactable.GetComponent<RestaurantTray>().GetIfIsEmpty())
            return false;

        return true;
    }

    public override bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false)
    {
        // Never reacts while an item is dragged over it.
        return false;
    }

    public override bool OnDropOver(Interactable interactable)
    {
        if (interactableToReact == interactable)
        {
            // Only interactables with disposable property
            if (interactable.disposable)
            {
                interactable.disposable.Dispose();
            }
        }

        // Returns false even after disposing the tray, so the drop is not reported as handled.
        return false;
    }

}
