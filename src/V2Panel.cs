/*
 * Animated modal dialog. ShowPanel turns off its InteractableGroup, blocks global input, plays the
 * open animation and places the blackOut backdrop behind it. HidePanel undoes these, and a short
 * coroutine then deactivates the panel. The showing and closing flags make repeated calls do
 * nothing until a show or hide has finished.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Awake also runs in the editor, where it hides the panel as well.
/// </summary>
[ExecuteInEditMode]
public class V2Panel : MonoBehaviour
{
    public StringLocalized headerText;
    public UnityEngine.UI.Text headerTextUI;
    public UnityEngine.UI.Text headerTextShadowUI;
    public GameObject header;
    public GameObject content;
    public GameObject dialogButtons;
    public GameObject blackOut;
    public Animator animator;
    public UnityEngine.Events.UnityEvent onPanelShow;
    public UnityEngine.Events.UnityEvent onPanelHide;
    public UnityEngine.Events.UnityEvent onPanelShowDelayed;
    
    private float rememberHeight;
    private bool closing = false;
    private bool showing = false;
    private float showTime;

    void Awake()
    {
        // The height is captured once here and passed to the animator's panelHeight on every show.
        this.rememberHeight = this.GetComponent<RectTransform>().rect.height;
        this.headerTextUI.text = this.headerText.Text;
        this.headerTextShadowUI.text = this.headerText.Text;
        this.gameObject.SetActive(false);
    }

    public void ShowPanel()
    {
        if (closing || showing)
            return;

        this.GetComponent<InteractableGroup>().SetInteractable(false);
        InputUtility.DisableInput();
        SoundEffectPlayer.Instance.PlayDialogOpen();
        this.gameObject.SetActive(true);
        this.animator.SetFloat("panelHeight", this.rememberHeight);
        this.animator.SetBool("show", true);
        this.onPanelShow.Invoke();
        this.showing = true;
        this.showTime = Time.time;
        // The index is read before blackOut moves; inserting blackOut there pushes the panel one
        // place later, so blackOut draws just beneath it.
        int siblingID = this.gameObject.transform.GetSiblingIndex();
        this.blackOut.transform.SetParent(this.gameObject.transform.parent);
        this.blackOut.transform.SetSiblingIndex(siblingID);
        this.blackOut.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        this.blackOut.GetComponent<RectTransform>().offsetMax = Vector2.one;
        this.blackOut.SetActive(true);

        StartCoroutine(DelayedInvoke());
    }

    private IEnumerator DelayedInvoke()
    {
        yield return new WaitForSeconds( 1f );
        this.onPanelShowDelayed.Invoke();
    }


    public void HidePanel()
    {
        // A hide requested within 0.3 s of the show is dropped, not queued.
        if (closing || !showing || Time.time < showTime + 0.3f)
            return;

        this.onPanelHide.Invoke();
        this.GetComponent<InteractableGroup>().SetInteractable(true);
        InputUtility.EnableInput();
        SoundEffectPlayer.Instance.PlayDialogClose();
        this.animator.SetBool("show", false);
        this.blackOut.transform.SetParent(this.gameObject.transform);
        this.blackOut.SetActive(false);
        StartCoroutine(Deactivate());
    }

    private IEnumerator Deactivate()
    {
        closing = true;
        // closing stays set across this 0.09 s wait, so ShowPanel is refused until deactivation.
        // Deactivating the object also stops a pending DelayedInvoke, so onPanelShowDelayed does
        // not fire for a panel hidden within about a second.
        yield return new WaitForSeconds(0.09f);
        gameObject.SetActive(false);
        closing = false;
        showing = false;
    }
}
