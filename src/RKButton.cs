/*
 * Dims or restores a two-sprite button and switches press handling off or on through the
 * SendMessageWhenPressed component on the same object.
 */
using UnityEngine;

public class RKButton : MonoBehaviour
{
    public SpriteRenderer capPart;
    public SpriteRenderer basePart;

    private SendMessageWhenPressed sm;
    private Color baseRemember;
    private Color dimColor = new Color(0.4f, 0.4f, 0.4f, 1f);

    public void Awake()
    {
        sm = GetComponent<SendMessageWhenPressed>();
        baseRemember = basePart.color;
    }

    public void Disable()
    {
        capPart.color = dimColor;
        // Darkens the current base color 40% toward black, so repeated Disable calls compound
        // until Enable restores the color saved in Awake.
        basePart.color = Color.Lerp(basePart.color, Color.black, 0.4f);
        sm.DisableButton();
    }
    public void Enable()
    {
        capPart.color = Color.white;
        basePart.color = baseRemember;
        sm.EnableButton();
    }
}
