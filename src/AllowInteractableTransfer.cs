/*
 * Holds a reference to a CharacterCaptor and has no behavior of its own.
 */
using UnityEngine;

public class AllowInteractableTransfer : MonoBehaviour {

    public CharacterCaptor characterCaptor;
}
