/*
 * Stores which drink type this vending machine bottle holds.
 */
using UnityEngine;

public class VendingMachineBottleInteractable : MonoBehaviour
{

    public DrinkType drinkType;

}
