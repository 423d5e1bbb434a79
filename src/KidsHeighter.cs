/*
 * Moves a measuring transform to a height chosen by the captured character's age. The other captor
 * callbacks do nothing.
 */
using DG.Tweening;
using UnityEngine;

public class KidsHeighter : MonoBehaviour, ICharacterCaptorEvents
{
    public Transform heighterMeasure;

	Tween heighterTween;

	void ICharacterCaptorEvents.OnDragCharacterExit (Interactable interactable)
	{
    }

    void ICharacterCaptorEvents.OnDragCharacterOver (Interactable interactable)
    {
    }

    void ICharacterCaptorEvents.OnCharacterReleased (Interactable interactable, bool playSound)
    {
    }

    void ICharacterCaptorEvents.OnCharacterCaptured (Interactable interactable, bool playSound)
    {
        // The previous height tween is killed first, so two quick captures do not drive the
        // measure at the same time.
        CancelTween();
        float value = 0;
        // Adult gives 1.2, teen gives 0.6 and kid gives 0.3. Any other age keeps 0, which drops
        // the measure with a bouncing 0.5 s ease instead of the plain 0.3 s move.
        if (interactable.character.characterAge == CharacterAge.Adult) value = 1.2f;
        else if (interactable.character.characterAge == CharacterAge.Teen) value = 0.6f;
        else if (interactable.character.characterAge == CharacterAge.Kid) value = 0.3f;

        if (value == 0) heighterTween = heighterMeasure.DOLocalMoveY (value, 0.5f).SetEase (Ease.OutBounce);
        else heighterTween = heighterMeasure.DOLocalMoveY (value, 0.3f);
    }

    void CancelTween()
    {
		if (heighterTween != null)
		{
			heighterTween.Kill ();
		}
    }
}
