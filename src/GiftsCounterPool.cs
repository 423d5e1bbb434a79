/*
 * Prepares interactables as they enter and leave the pool. On entry each is centred, has its view
 * turned 20 degrees about Y and is hidden; on removal it is shown with gravity off.
 */
using UnityEngine;
using ZenraNia;
using UnityEngine.UI;
using DG.Tweening;

public class GiftsCounterPool : MonoBehaviour, IPoolReaction
{
	void IPoolReaction.OnInteractableAddedToPool(Interactable interactable)
	{
		interactable.transform.localPosition = Vector3.zero;
		interactable.view.transform.localRotation = Quaternion.Euler(new Vector3(0f, 20f, 0f));
		interactable.gameObject.SetActive(false);
	}

	void IPoolReaction.OnInteractableRemovedFromPool(Interactable interactable)
	{
		interactable.gameObject.SetActive(true);
		interactable.interactableRigidbody.useGravity = false;


	}
}
