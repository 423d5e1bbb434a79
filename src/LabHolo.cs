/*
 * Toggles a hologram on each feedback action. Showing scales it to full size and raises it to
 * local Y 0. Hiding shrinks it to 0.7 and lowers it to -1.2. It starts shown, so the first action
 * hides it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class LabHolo : MonoBehaviour, IFeedbackAction
{
    public Transform holo;
	bool isShowingScreen = true;

    void IFeedbackAction.PlayFeedbackAction (PointerEventData eventData)
    {
		isShowingScreen = !isShowingScreen;
        if (isShowingScreen)
        {
            // The delays are swapped between branches, so the move leads when showing and the
            // shrink leads when hiding.
            holo.DOScale (Vector3.one, 0.3f).SetDelay (0.1f).SetEase (Ease.OutBack);
            holo.DOLocalMoveY (0, 0.3f).SetEase (Ease.OutExpo);
        }
        else
        {
            holo.DOScale (new Vector3 (0.7f, 0.7f, 0.7f), 0.3f).SetEase (Ease.InBack);
            holo.DOLocalMoveY (-1.2f, 0.3f).SetDelay (0.1f).SetEase (Ease.InExpo);
        }
    }
}
