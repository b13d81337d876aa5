/*
 * Shows the assigned art sprite on start and marks the frame unlocked.
 */
using UnityEngine;

public class SRFrame : MonoBehaviour
{

    public int artNumber;
    public Sprite art;
    public bool unlocked;

    private SpriteRenderer sr;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        sr.sprite = art;
        unlocked = true;
    }
}
