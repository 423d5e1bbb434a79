using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A tap plays every feedback action of this GameObject.
/// </summary>
public class FeedbackActionOnTap : MonoBehaviour, IPointerClickHandler
{
	#region interface
	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		foreach (IFeedbackAction feedbackAction in GetComponents<IFeedbackAction>())
		{
			feedbackAction.PlayFeedbackAction(eventData);
		}
	}
	#endregion
}
