/*
 * Tracks the characters riding the elevator and carries them along when it moves. Captor callbacks
 * add and remove entries. SetElevatorInLocation reparents the elevator under the given group and
 * moves each tracked character's location membership to the new location.
 */
using System.Collections.Generic;
using UnityEngine;

public class ElevatorContent : MonoBehaviour {
    [HideInInspector] public LocationNavigationController lastElevatorFloor;
    private List<CharacterProperty> characters = new List<CharacterProperty>();
    #region >========= CORE METHODS[PUBLIC] =========<
    public void SetElevatorInLocation(LocationNavigationController location, Transform elevatorGroup) {
        transform.SetParent(elevatorGroup);
        for (int i = 0; i < characters.Count; i++) {
            var character = characters[i];
            // The character leaves its old location before joining the new one, and only then is
            // its own characterLocation reference updated to match.
            character.characterLocation.RemoveCharacterFromLocation(character, false);
            location.AddCharacterToLocation(character, true);
            character.characterLocation = location;
        }
    }
    public void ResetElevatorPosition() {
        transform.localPosition = new Vector3(0, 0.0f, +3.75f);
    }
    public void OnCharacterCaptured(CharacterProperty character) {
        // A character captured twice is listed twice; each release removes one entry.
        characters.Add(character);
    }
    public void OnCharacterReleased(CharacterProperty character) {
        characters.Remove(character);
    }
    #endregion
}
