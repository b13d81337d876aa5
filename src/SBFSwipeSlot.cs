using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Single slot for player to swipe on
/// </summary>
public class SBFSwipeSlot : MonoBehaviour
{
    /// <summary>
    /// Hit box used by both mouse and touch input; assigned in Start, so input is read only after
    /// Start has run.
    /// </summary>
    SpriteRenderer sr; // hit box sprite renderer

    private enum State // state of this slot
    {
        Free, // not in-use
        Hold // finger in contacet with slot
    };
    /// <summary>
    /// Mouse-mode state only; touch mode keeps a separate state per finger id in the dictionaries
    /// below.
    /// </summary>
    private State state;

    public float swipeThreshold = 0.5f; // threshold (distance) of swipe for item to fly

    private float firstHeight; // height of item when first touch

    // touch inputs
    private Dictionary<int, State> touchStates = new Dictionary<int, State>();
    /// <summary>
    /// Start height of each finger, keyed by the same finger id as touchStates.
    /// </summary>
    private Dictionary<int, float> touchFirstHeights = new Dictionary<int, float>();

    void Start()
    {
        sr = GetComponent<SpriteRenderer>(); // both mouse and touch use SR
    }

    /// <summary>
    /// Get spawn position
    /// </summary>
    /// <returns></returns>
    public Vector3 GetSpawnPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// Reset to default state
    /// </summary>
    public void ResetState()
    {
        state = State.Free;
        firstHeight = 0;

        touchStates.Clear();
        touchFirstHeights.Clear();
    }

    /// <summary>
    /// Draw gimzos
    /// </summary>
    void OnDrawGizmos()
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();

        float width = sprite.bounds.size.x;
        Vector2 pos = transform.position;

        // Box height equals swipeThreshold, so the scene view shows how far a drag must travel
        // before it counts.
        Gizmos.DrawWireCube(pos, new Vector3(width, swipeThreshold));
    }

    void Update()
    {
        // zone disabled
        if (!SBFSwipeZone.Instance.IsSwipeAble())
            return;

        // disable input
        if (InputUtility.disabledInput)
            return;

        // get mode
        InputMode mode = SBFLogic.Instance.GetInputMode();

        // execute polling for inputs
        if (mode == InputMode.Mouse)
        {
            // Hold starts only when the press begins on the sprite; a press that begins elsewhere
            // and slides onto it never swipes.
            if (Input.GetMouseButtonDown(0))
            {
                if (InputUtility.IsScreenPositionInSprite(Input.mousePosition, sr))
                {
                    state = State.Hold;
                    firstHeight = InputUtility.ConvertScreenToWorldPoint(Input.mousePosition).y;
                }
            }
            else if (Input.GetMouseButton(0))
            {
                // requires state is Hold
                if (state == State.Hold)
                {
                    Vector3 worldPos = InputUtility.ConvertScreenToWorldPoint(Input.mousePosition);

                    // Positive diff means the pointer moved up in world space since the press.
                    float diff = worldPos.y - firstHeight;
                    
                    if (diff < -swipeThreshold) // swipe down!
                    {
                        SBFSwipeZone.Instance.SlotGetSwipeTo(this, -1);
                        // Back to Free so one press fires at most one swipe; a new press is needed
                        // for the next.
                        state = State.Free;
                        return;
                    }
                    else if (diff > swipeThreshold) // swipe up!
                    {
                        SBFSwipeZone.Instance.SlotGetSwipeTo(this, 1);
                        state = State.Free;
                        return;
                    }
                }
            }
            else // not any mouse button down
            {
                // Releasing the button drops Hold, so a later press outside the sprite cannot
                // reuse the old start height.
                state = State.Free;
            }
        }
        else if (mode == InputMode.Touches)
        {
            // persist only current touch
            Dictionary<int, State> newStates = new Dictionary<int, State>();
            // Rebuilding both maps from the live touches drops ended fingers, so a reused finger
            // id never inherits an old Hold.
            Dictionary<int, float> newFirstH = new Dictionary<int, float>();

            foreach (Touch touch in Input.touches)
            {
                if (touchStates.ContainsKey(touch.fingerId))
                    newStates.Add(touch.fingerId, touchStates[touch.fingerId]);

                if (touchFirstHeights.ContainsKey(touch.fingerId))
                    newFirstH.Add(touch.fingerId, touchFirstHeights[touch.fingerId]);
            }

            touchStates = newStates;
            touchFirstHeights = newFirstH;

            // get touches then assign into state
            foreach (Touch touch in Input.touches)
            {
                Vector3 touchPos = InputUtility.ConvertScreenToWorldPoint(touch.position);
                // Bounds.Contains tests all three axes, so z must lie inside the sprite's flat
                // bounds for a hit.
                touchPos.z = 0f; // zero out z axis because bound are 3D

                // new touch input
                if (touch.phase == TouchPhase.Began)
                {
                    // touch on sprite
                    if (sr.bounds.Contains(touchPos))
                    {
                        // Add is safe here because a Began finger was dropped by the rebuild above
                        // unless it was still live last frame.
                        touchStates.Add(touch.fingerId, State.Hold);
                        touchFirstHeights.Add(touch.fingerId, InputUtility.ConvertScreenToWorldPoint(touch.position).y);
                        // The start height was just recorded, so this touch has no distance to
                        // test yet.
                        continue; // process next touch
                    }
                }

                // execute state
                if (touchStates.ContainsKey(touch.fingerId))
                {
                    // requires state is Hold
                    if (touchStates[touch.fingerId] == SBFSwipeSlot.State.Hold)
                    {
                        float diff = touchPos.y - touchFirstHeights[touch.fingerId];

                        if (diff < -swipeThreshold) // swipe down!
                        {
                            SBFSwipeZone.Instance.SlotGetSwipeTo(this, -1);
                            // remove this touch
                            touchStates.Remove(touch.fingerId);
                            touchFirstHeights.Remove(touch.fingerId);
                            // Returning ends the frame's touch loop, so at most one swipe fires
                            // per slot per frame.
                            return;
                        }
                        else if (diff > swipeThreshold) // swipe up!
                        {
                            SBFSwipeZone.Instance.SlotGetSwipeTo(this, 1);
                            // remove this touch
                            touchStates.Remove(touch.fingerId);
                            touchFirstHeights.Remove(touch.fingerId);
                            return;
                        }
                    }
                }
            }
        }
    }
}
