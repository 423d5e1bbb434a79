using UnityEngine;

/// <summary>
/// Marks a button of the character dock; its name keys the "Unlock" preference and its Button is
/// locked or unlocked by the dock.
/// </summary>
public class CharacterSelectionButton : MonoBehaviour
{
}
