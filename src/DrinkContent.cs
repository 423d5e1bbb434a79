/*
 * Pairs a scene object with the drink type it displays, editable in the inspector.
 */
using UnityEngine;
[System.Serializable]
public class DrinkContent {
    public GameObject contentObject;
    public DrinkType contentType;
}
