/*
 * Runs the heater when an interactable is stored. The door touch and storage colliders are
 * switched off and the door closes; the destination then spins 720 degrees over 4 seconds with the
 * oven sound. After that, steam plays, the door opens to -90 degrees and the colliders come back.
 * Releasing an item does nothing.
 */
using UnityEngine;
using ZenraNia;
using DG.Tweening;

public class HeaterStorageReceiver : MonoBehaviour, IStorageEvent
{
	public Transform heaterDoor;
	public Transform destination;
	public BoxCollider heaterDoorTouch;

	public GameObject storageColliders;

	public ParticleSystem steamParticles;
	void IStorageEvent.OnReleasedInteractable(Interactable interactable) { }

	void IStorageEvent.OnStoredInteractable(Interactable interactable, bool isStart)
	{
		heaterDoorTouch.enabled = false;

		foreach(Collider col in storageColliders.GetComponentsInChildren<Collider>())
		{
			col.enabled = false;
		}

		heaterDoor.DOLocalRotate(new Vector3(0f, 0f, 0f), 0.4f).SetEase(Ease.InBack).OnComplete(StartHeating);
	}

	private void StartHeating()
	{
		destination.DOLocalRotate(new Vector3(0f, 720f, 0f), 4, RotateMode.FastBeyond360).SetEase(Ease.Linear).OnComplete(StopHeating);
		GameManager.instance.soundKit.PlayClip(
			SceneSound.instance.ovenWorking
		);
	}

	private void StopHeating()
	{
		steamParticles.Play();

		EnableColliders();
		heaterDoor.DOLocalRotate(new Vector3(0f, -90f, 0f), 0.4f).SetEase(Ease.OutBack).OnComplete(EnableColliders);
		GameManager.instance.soundKit.PlayClip(
			SceneSound.instance.ovenEnded
		);
	}

	private void EnableColliders()
	{
		heaterDoorTouch.enabled = true;

		// Passing true also re-enables colliders on inactive children, which the disabling loop
		// does not reach.
		foreach(Collider col in storageColliders.GetComponentsInChildren<Collider>(true))
		{
			col.enabled = true;
		}
	}

}
