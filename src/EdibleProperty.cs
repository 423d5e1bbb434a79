/*
 * Lets a food item be fed to a person by dropping it on the person's face. Dragging the item over
 * the face opens the mouth, and leaving restores the state controller's current characterState. A
 * drop freezes the item's physics and sets the Eating state. It then notifies every IEdibleEvents
 * component on the object and tweens the view into the mouth while shrinking it to nothing over
 * 0.5 s. When the shrink finishes, DisposeEdible restores the layer and, if the item has a
 * disposable, restores physics, resets the view and disposes the item.
 */
using DG.Tweening;
using UnityEngine;

public class EdibleProperty : CharacterInteraction {
    public CharacterAge[] supportedAges;
    private IEdibleEvents[] edibleEvents;

    #region >========= CORE METHODS[PUBLIC] =========<
    public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
        if (character.characterSpecies == CharacterSpecies.Person && receiverBodyPart == CharacterBodyPart.Face) {
            // A captor must allow edibles and drinks, while an uncaptured character passes. The
            // age must also appear in supportedAges, so an empty array rejects everyone.
            if ((character.characterCaptor != null && character.characterCaptor.allowEdiblesAndDrinks) || character.characterCaptor == null) {
                foreach (var age in supportedAges) {
                    if (age == character.characterAge) {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Always false; the setter discards any value it is given.
    /// </summary>
    public override bool shouldCharacterLook { get { return false; } protected set { } }
    public override void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false) {
        if (receiverBodyPart == CharacterBodyPart.Face) {
            if (!character.stateController.isOpeningMouth) {
                character.stateController.SetState(CharacterState.OpeningMouth);
            }
        }
    }
    public override void OnDragExitCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
        if (receiverBodyPart == CharacterBodyPart.Face) {
            if (character.stateController.isOpeningMouth) {
                character.stateController.SetState(character.stateController.characterState);
            }
        }
    }
    public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart) {
        if (receiverBodyPart == CharacterBodyPart.Face) {
            interactable.SetBusy(true);
            //----INIT PHYSICS
            interactable.interactableRigidbody.useGravity = false;
            interactable.interactableRigidbody.velocity = Vector3.zero;
            interactable.interactableRigidbody.isKinematic = true;
            interactable.surfaceCollider.enabled = false;
            interactable.touchDetector.SetActive(false);
            // The view stays on onTopLayer until DisposeEdible switches it back to oldLayer.
            Interactable.SetViewLayer(interactable.view, interactable.onTopLayer);
            //----->
            var characterMouth = character.containerMouth.position + new Vector3(0.0f, 0.2f, -0.35f);
            character.stateController.SetState(CharacterState.Eating);
            ////on Character Edible
            for (int i = 0; i < edibleEvents.Length; i++) {
                edibleEvents[i].OnCharacterEatEdible(character);
            }
            interactable.view.transform.DOMove(characterMouth, 0.5f);
            // Only the scale tween carries OnComplete; both tweens last 0.5 s, so disposal starts
            // once the item is at the mouth.
            interactable.view.transform.DOScale(Vector3.zero, 0.5f).OnComplete(DisposeEdible);
            return true;
        }
        return false;
    }
    #endregion
    #region >========= CORE METHODS[PRIVATE] =========<
    private void DisposeEdible() {
        Interactable.SetViewLayer(interactable.view, interactable.oldLayer);
        // Without a disposable, only the layer is restored, and the item stays kinematic with its
        // collider and touch detector off, at zero scale.
        if (interactable.disposable != null) {
            interactable.interactableRigidbody.useGravity = true;
            interactable.interactableRigidbody.velocity = Vector3.zero;
            interactable.interactableRigidbody.isKinematic = false;
            interactable.surfaceCollider.enabled = true;
            interactable.touchDetector.SetActive(true);
            // Undoes the offset and zero scale left by the tweens before Dispose is called.
            interactable.view.transform.localPosition = Vector3.zero;
            interactable.view.transform.localScale = Vector3.one;
            interactable.disposable.Dispose();
        }

    }
    #endregion
    #region >========= UNITY METHODS[OVERRIDE] =========<
    private void Start() {
        // Gathers every IEdibleEvents component on this object; each one is notified on every drop
        // onto a face.
        edibleEvents = GetComponents<IEdibleEvents>();
    }
    #endregion
}
