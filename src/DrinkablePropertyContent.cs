/*
 * Lists the drink variants a container can display and switches which variant's object is visible.
 */
using UnityEngine;

public class DrinkablePropertyContent : MonoBehaviour {
    public DrinkContent[] drinkContents;
    #region >========= CORE METHODS[PUBLIC] =========<
    public bool CheckContent(DrinkType drinkType) {
        foreach (var drinkContent in drinkContents) {
            if (drinkContent.contentType == drinkType) {
                return true;
            }
        }
        return false;
    }
    public void SetContent(DrinkType drinkType) {
        foreach (var drinkContent in drinkContents) {
            // Every entry of the given type is shown and all others hidden, so a type with no
            // entry hides them all.
            drinkContent.contentObject.SetActive(drinkContent.contentType == drinkType);
        }
    }
    #endregion
}
