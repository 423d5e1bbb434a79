/*
 * Turns the ultrasound screen on when a touch starts and off when it ends, returning false from
 * both handlers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UltrasoundTransducer : TouchEvent {

    public UltrasoundReceiver ultrasoundReceiver;

    public override bool OnTouchStarted(PointerEventData eventData = null)
    {
        ultrasoundReceiver.TurnOnScreen();
        return false;
    }

    public override bool OnTouchEnded(PointerEventData eventData)
    {
        ultrasoundReceiver.TurnOffScreen();
        return false;
    }
}
