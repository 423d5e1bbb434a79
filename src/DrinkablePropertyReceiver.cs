/*
 * Refills a drinkable container when a matching drink dispenser is dragged over it and held there.
 * CheckReactionConditions claims the dispenser as interactableToReact. OnDragOver then starts a
 * coroutine that waits 0.5 s, plays the dispenser's pour, switches the container's visible drink
 * to the dispenser's type, refills it and releases the claim. Leaving or dropping the dispenser
 * before then stops the coroutine through EndReaction, so no refill happens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrinkablePropertyReceiver : ReceiverReaction {
    private DrinkableProperty drinkableProperty;
    private DrinkDispenser dispenser;
    private IEnumerator waitForDispense;
    private bool isWaitingForDispense = false;
    private Interactable interactable;
    #region >========= CORE METHODS[PUBLIC] =========<
    public override bool CheckReactionConditions(Interactable interactable) {
        if (drinkableProperty.drinkContent == null) { return false; }
        // Containers holding more than 60 are refused; at 60 or less a refill is allowed.
        if (drinkableProperty.drinkAmount > 60) { return false; }
        // Only one dispenser can be claimed at a time, and EndReaction releases the claim.
        if (interactableToReact != null) { return false; }
        if (this.interactable.storable != null && this.interactable.storable.isStored) { return false; }
        var dispenser = interactable.GetComponent<DrinkDispenser>();
        if (dispenser != null && drinkableProperty.drinkContent.CheckContent(dispenser.dispenserDrinkType)) {
            this.dispenser = dispenser;
            interactableToReact = interactable;
            return true;
        }
        return false;
    }
    public override bool OnDragOver(Interactable interactable, bool isCapturedByOtherReceiver = false) {
        // isWaitingForDispense stops repeated drag-over calls from starting a second coroutine
        // while one is pending; an empty dispenser never starts one.
        if (interactableToReact == interactable && !isWaitingForDispense && dispenser.hasContent) {
            isWaitingForDispense = true;
            waitForDispense = StartReaction();
            StartCoroutine(waitForDispense);
            return true;
        }
        return false;
    }
    public override void OnDragExit(Interactable interactable) {
        if (interactable == interactableToReact) {
            EndReaction();
        }
    }
    public override bool OnDropOver(Interactable interactable) {
        if (interactable == interactableToReact) {
            EndReaction();
        }
        return false;
    }
    public void EndReaction() {
        if (waitForDispense != null) {
            StopCoroutine(waitForDispense);
        }
        isWaitingForDispense = false;
        interactableToReact = null;
        dispenser = null;
    }
    #endregion
    #region >========= CORE METHODS[PRIVATE] =========<
    private IEnumerator StartReaction() {
        yield return new WaitForSeconds(0.5f);
        dispenser.ShowServingTransition();
        drinkableProperty.drinkContent.SetContent(dispenser.dispenserDrinkType);
        drinkableProperty.Refill();
        // Releases the claim, so the next pour needs the dispenser to pass CheckReactionConditions
        // again.
        EndReaction();
    }
    #endregion
    #region >========= UNITY METHODS[OVERRIDE] =========<
    private void Awake() {
        interactable = GetComponentInParent<Interactable>();
        drinkableProperty = GetComponentInParent<DrinkableProperty>();
    }
    #endregion
}
