/*
 * Shows the drink content that matches a given type and hides all the others.
 */
using UnityEngine;

public class VendingMachineBottleView : MonoBehaviour
{
    public DrinkContent[] drinkContents;

    public void SetView(DrinkType newDrinkType)
    {
        for (int i = 0; i < drinkContents.Length; i++)
        {
            // Every entry whose type matches is shown. If no entry matches, all the contents are
            // hidden.
            drinkContents[i].contentObject.SetActive(drinkContents[i].contentType == newDrinkType);
        }
    }

}
