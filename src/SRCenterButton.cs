/*
 * Holds one on/off action pair for a shared button. RunEvent fires the registered action, and it
 * won't fire again until RunOffEvent has fired the off action. Unregistering while an event is on
 * is deferred until the off call. Available and NotAvailable swap the sprite and show or hide the
 * label.
 */
using UnityEngine;
using System;

public class SRCenterButton : SingletonMonobehaviour<SRCenterButton>
{
    public UILabel labelButton;

    private UISprite uis;

    void Start()
    {
        uis = GetComponent<UISprite>();
    }

    public void Available()
    {
        uis.spriteName = "ButtonBlue";
        labelButton.alpha = 1;
    }

    public void NotAvailable()
    {
        uis.spriteName = "Button";
        labelButton.alpha = 0;
    }

    private Action action;
    private Action offAction;

    private bool eventRunning;
    private bool unregisterAfterOff;

    public void RegisterEvent(Action action, Action offAction = null)
    {
        this.action = action;
        this.offAction = offAction;
    }

    public void UnregisterEvent()
    {
        if (!eventRunning)
        {
            action = null;
            offAction = null;
        }
        else
        {
            unregisterAfterOff = true;
        }
    }

    public void RunEvent()
    {
        if (action != null)
        {

            // Repeated RunEvent calls without a RunOffEvent in between do not invoke the action
            // again.
            if (!eventRunning)
            {
                action.Invoke();
            }

        }

        eventRunning = true;
    }

    public void RunOffEvent()
    {
        if (offAction != null)
        {
            // The off action runs only after a matching RunEvent.
            if (eventRunning)
            {
                offAction.Invoke();
            }
        }

        eventRunning = false;

        if (unregisterAfterOff)
        {
            UnregisterEvent();
            unregisterAfterOff = false;
        }
    }
}
