/*
 * Base class for walk-through trigger zones. Entering any 2D trigger collider makes the center
 * button available and hands it this zone's Event and OffEvent callbacks. Exiting clears them. The
 * colliding object is not checked.
 */
using UnityEngine;

public abstract class SRTrigger : MonoBehaviour 
{
    protected abstract void Event();
    protected abstract void OffEvent();

    protected virtual void OnTriggerEnter2D(Collider2D coll)
    {
        SRCenterButton.Instance.Available();
        SRCenterButton.Instance.RegisterEvent(Event, OffEvent);
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        SRCenterButton.Instance.NotAvailable();
        SRCenterButton.Instance.UnregisterEvent();
    }
}
