/*
 * Makes an outfit item a drag-and-drop interaction. CheckReactionConditions decides whether the
 * outfit may go on a character. OnDropOverCharacter hands the outfit to the character's outfit
 * component and plays a particle and sound cue. ReleaseInteractable puts the item back into the
 * scene as a loose physics object and gathers the assigned part transforms under outfitPartsGroup,
 * which Start hides once.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class OutfitProperty : CharacterInteraction
{
    /// <summary>
    /// Only the Baby value matters in CheckReactionConditions: a Baby outfit fits only baby
    /// characters, and every other value fits only non-baby characters.
    /// </summary>
    public CharacterAge restrictCharacterAge;
    public CharacterBodyPart bodyPart;
    /// <summary>
    /// outfitPartsGroup is hidden at Start and is the parent every assigned part returns to in
    /// ReleaseInteractable; unassigned parts are skipped.
    /// </summary>
    [Space(12)]
    [Header("Outfit parts group")]
    public Transform outfitPartsGroup;
    [Space(12)]
    [Header("Outfit parts")]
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
    [Header("Hide Torso When Weared")]
    public bool showTorso;

    public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        // A character with no outfit component is rejected here, and OnDropOverCharacter relies on
        // that when it uses character.outfit without a null check.
        bool allowedToChangeOutfit = character.outfit != null && character.outfit.isAllowedToChangeOutfit;
        bool allowedByAge = restrictCharacterAge != CharacterAge.Baby;
        if (character.characterAge == CharacterAge.Baby)
        {
            allowedByAge = restrictCharacterAge == CharacterAge.Baby;
        }
        // Only drops on the whole body count; a drop on any single body part is rejected.
        bool byBodyPart = receiverBodyPart == CharacterBodyPart.WholeBody;
        // A character without a captor passes; a captor blocks the change only when its
        // allowChangeOutfit is false.
        bool allowedByCaptor = character.characterCaptor == null || character.characterCaptor != null && character.characterCaptor.allowChangeOutfit;
        return allowedToChangeOutfit && allowedByAge && byBodyPart && allowedByCaptor;
    }

    public override bool OnDropOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        character.outfit.ChangeOutfit(this, false);
        ShowParticles(character.transform.position);
        return true;
    }

    public void ReleaseInteractable(Vector3 position, bool useForce = true)
    {
        interactable.gameObject.SetActive(true);
        // The item goes back under the current location's interactables group, leaving whatever
        // parent held it before.
        interactable.transform.SetParent(Singleton<SceneNavigationController>.instance.actualLocation.interactablesGroup);
        if (sleeveLeft != null)
        {
            this.sleeveLeft.SetParent(outfitPartsGroup);
        }
        if (sleeveRight != null)
        {
            this.sleeveRight.SetParent(outfitPartsGroup);
        }
        if (sleeveLeftDw != null)
        {
            this.sleeveLeftDw.SetParent(outfitPartsGroup);
        }
        if (sleeveRightDw != null)
        {
            this.sleeveRightDw.SetParent(outfitPartsGroup);
        }
        if (head != null)
        {
            this.head.SetParent(outfitPartsGroup);
        }
        if (bodyUp != null)
        {
            this.bodyUp.SetParent(outfitPartsGroup);
        }
        if (pelvis != null)
        {
            this.pelvis.SetParent(outfitPartsGroup);
        }
        if (legUpLeft != null)
        {
            this.legUpLeft.SetParent(outfitPartsGroup);
        }
        if (legUpRight != null)
        {
            this.legUpRight.SetParent(outfitPartsGroup);
        }
        if (legDownLeft != null)
        {
            this.legDownLeft.SetParent(outfitPartsGroup);
        }
        if (legDownRight != null)
        {
            this.legDownRight.SetParent(outfitPartsGroup);
        }
        // Spawns the item above and in front of the given point: position (1, 0, 2) becomes (1,
        // 0.5, 1.5).
        position.y += 0.5f;
        position.z -= 0.5f;
        interactable.transform.position = position;
        // Scale, rotation, colliders and velocity are reset so the item starts as a loose object
        // with no motion carried over.
        interactable.transform.localScale = Vector3.one;
        interactable.transform.localRotation = Quaternion.identity;
        interactable.surfaceCollider.enabled = true;
        interactable.betweenInteractablesCollider.enabled = true;
        interactable.interactableRigidbody.velocity = Vector3.zero;
        if(useForce)
        {         
            // Kicks the item upward and toward negative z, the same direction as the position
            // offset.
            Vector3 force = new Vector3(0, 100, -150);
            interactable.interactableRigidbody.AddForce(force);
       }
       
    }

    void ShowParticles(Vector3 position)
    {
        Singleton<EffectsController>.instance.ShowChangeClothesParticles(position);
        Singleton<GameManager>.instance.soundKit.PlayClip(Singleton<SceneSound>.instance.OnSuccess, SoundKitChannel.SFX_CHANNEL);

    }

    public override void Awake()
    {
        // Only forwards to the base class; keep this call if setup is added here.
        base.Awake();
    }
    
    void Start()
    {
        outfitPartsGroup.gameObject.SetActive(false);
    }
}
