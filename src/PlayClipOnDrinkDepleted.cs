/*
 * Plays drinkDepletedClip when the drink reports it is depleted; refills make no sound.
 */
using ZenraNia;
using UnityEngine;

public class PlayClipOnDrinkDepleted : MonoBehaviour, IDrinkPropertyEvent
{
    public AudioClip drinkDepletedClip;

    void IDrinkPropertyEvent.OnDrinkRefill() { }
    void IDrinkPropertyEvent.OnDrinkDepleted()
    {
        GameManager.instance.soundKit.PlayClip(drinkDepletedClip);
    }
}
