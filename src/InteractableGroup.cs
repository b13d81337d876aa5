/*
 * Turns a listed set of UI selectables on or off together; V2Panel uses it while it is open.
 */
using UnityEngine;

public class InteractableGroup : MonoBehaviour
{
    public UnityEngine.UI.Selectable[] interactables;

    public void SetInteractable(bool setTo)
    {
        foreach (UnityEngine.UI.Selectable selectable in this.interactables)
        {
            selectable.interactable = setTo;
        }
    }
}
