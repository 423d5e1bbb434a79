/*
 * Groups clothing objects so they can be shown or hidden together. The man and woman flags only
 * hold data here.
 */
using UnityEngine;

public class IntroClothes : MonoBehaviour
{
    public string name;
    public GameObject[] clothesObjects;
    public bool isManClothes;
    public bool isWomanClothes;

    public void SetVisible (bool isVisible = true)
    {
        for (int i = 0; i < clothesObjects.Length; i++)
        {
            clothesObjects[i].SetActive (isVisible);
        }
    }
}
