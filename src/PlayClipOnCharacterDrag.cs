/*
 * Plays a clip when something is dragged over a matching character, at most once every three
 * seconds.
 */
using ZenraNia;
using UnityEngine;
using DG.Tweening;

public class PlayClipOnCharacterDrag : CharacterInteraction
{
    public CharacterAge characterAge;
    public CharacterBodyPart characterBodyPart;
    public AudioClip clipOnCharacterDrag;

    private bool isPlayingSound;

    public override bool CheckReactionConditions(CharacterProperty character, CharacterBodyPart receiverBodyPart)
    {
        // None in either field acts as a wildcard; e.g. characterAge None with a set body part
        // matches that part on a character of any age.
        return (characterAge == CharacterAge.None || characterAge == character.characterAge) && 
            (characterBodyPart == CharacterBodyPart.None || characterBodyPart == receiverBodyPart);
    }

    public override void OnDragOverCharacter(CharacterProperty character, CharacterBodyPart receiverBodyPart, bool isCapturedByOtherInteractable = false)
    {
        if (clipOnCharacterDrag != null && isPlayingSound == false)
        {
            // The flag is cleared by a 3 s delayed call, so drags in between stay silent whatever
            // the clip's length.
            isPlayingSound = true;
            GameManager.instance.soundKit.PlayClip(clipOnCharacterDrag);
            DOVirtual.DelayedCall(3.0f, () => RestoreSound());
        }
    }

    void RestoreSound()
    {
        this.isPlayingSound = false;
    }
}
