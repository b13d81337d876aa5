/*
 * Plays the click sound when a pointer presses this object, but only while its Button, cached in
 * Awake, is interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class V2Button : MonoBehaviour,IPointerDownHandler
{
    private UnityEngine.UI.Button button;

    void Awake()
    {
        this.button = this.GetComponent<UnityEngine.UI.Button>();
    }

    void PressSound()
    {
        SoundEffectPlayer.Instance.PlayClick();
    }

    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (button.interactable)
        {
            PressSound();
        }
    }
}
