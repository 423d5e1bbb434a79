using UnityEngine;
using ZenraNia;

/// <summary>
/// The scene's shared clips, read by the rooms through SceneSound.instance.
/// </summary>
public class SceneSound : Singleton<SceneSound>
{
	/// <summary>
	/// Unity saves each assigned clip by field name, so renaming a field drops its clip in the
	/// scene.
	/// </summary>
	[Header("User Interface")]
	public AudioClip GenericButton;
	public AudioClip CloseWindow;
	public AudioClip OnSuccess;

	/// <summary>
	/// Space and Header only lay out the Inspector and change no behaviour.
	/// </summary>
	[Space(12)]
	[Header("Guide Voices")]
	public AudioClip Yindao3;
	public AudioClip YindaoDianti;
	public AudioClip YindaoShuibei;

	[Space(12)]
	[Header("Lobby")]
	public AudioClip atmOnTap;
	public AudioClip printerOnTap;

	[Space(12)]
	[Header("Ambulance")]
	public AudioClip ambulanceOpenDoor;
	public AudioClip ambulanceCloseDoor;
	public AudioClip ambulanceComing;
	public AudioClip ambulanceSirenComing;
	public AudioClip ambulanceGoing1;
	public AudioClip ambulanceGoing2;
	public AudioClip ambulanceSirenGoing;

	[Space(12)]
	[Header("Elevator")]
	public AudioClip elevatorOnFloor;

	[Space(12)]
	[Header("Oven")]
	public AudioClip ovenWorking;
	public AudioClip ovenEnded;

	[Space(12)]
	[Header("Lab")]
	public AudioClip centrifugeSpin;
	public AudioClip centrifugeOpen;
	public AudioClip liquidRefill;
	public AudioClip healerWorking;
	public AudioClip healerDoorOpen;
	public AudioClip healerDoorClose;
	public AudioClip servoArm1;
	public AudioClip servoArm2;
	public AudioClip xRayOn;
}
