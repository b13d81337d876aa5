using UnityEngine;

/// <summary>
/// The middle button of a player's three: it shows the amount the player has set and, pressed,
/// sends its message like the plus and minus buttons beside it.
/// </summary>
public class CFButton : SendMessageWhenPressed
{
    public TextMesh number;

    /// <summary>
    /// The number pops up to this scale and settles back within growTime seconds.
    /// </summary>
    public float growScale = 1.3f;
    public float growTime = 0.15f;

    private Vector3 numberScale;
    private float growLeft;

    void Awake()
    {
        numberScale = number.transform.localScale;
    }

    /// <summary>
    /// Runs in Update rather than a coroutine, so DisableButton (which stops this button's
    /// coroutines) never leaves the number grown.
    /// </summary>
    void Update()
    {
        if (growLeft > 0)
        {
            growLeft -= Time.deltaTime;
            number.transform.localScale = numberScale * Mathf.Lerp(1f, growScale, growLeft / growTime);
        }
    }

    /// <summary>
    /// The amount is a single digit, 0 to 9.
    /// </summary>
    public void SetNumber(int amount)
    {
        number.text = amount.ToString();
    }

    /// <summary>
    /// A pulse of the number when it changes; a new pulse starts over.
    /// </summary>
    public void Grow()
    {
        growLeft = growTime;
    }
}
