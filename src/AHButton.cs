/*
 * Lets a player drag their slider. A press on the button or the head sprite starts a hold, and
 * while it is held the pointer's world x, clamped to minX..maxX, goes to AHLogic.MoveSliderButton.
 * AHLogic chooses mouse or touch mode, and touch mode follows one finger by its ID. While sliding
 * is not allowed, the button is greyed and input is ignored.
 */
using UnityEngine;

public class AHButton : MonoBehaviour
{
	/// <summary>
	/// AHAIManager clamps its target x to this same range.
	/// </summary>
	public const float minX = -2.3f;
	public const float maxX = 2.3f;

	enum ButtonState {
		Free,
		Hold,
	}

	enum TouchTarget {
		None,
		Button,
		Head,
	}

	ButtonState state;

	SpriteRenderer buttonSprite;

	int fingerID;

	public AHCharacterHead characterHead;
	public AHPlayer player;

	public SpriteRenderer holdGlow;

	void Start()
	{
		buttonSprite = GetComponent<SpriteRenderer>();
	}

	public void MoveButton(float x)
	{
		var localPos = transform.position;
		transform.position = new Vector3(x, localPos.y, localPos.z);
	}

	void Update()
	{
		// The early return leaves state and holdGlow as they were, so a hold can carry on once
		// sliding is allowed again.
		if (!AHLogic.Instance.CanSlideButton() || InputUtility.disabledInput) {
			buttonSprite.color = new Color(100.0f / 255, 100.0f / 255, 100.0f / 255, 1.0f);
			return;
		}
		buttonSprite.color = Color.white;

		var inputMode = AHLogic.Instance.GetInputMode();

		if (inputMode == InputMode.Mouse) {
			if (Input.GetMouseButtonDown(0)) {

				if (InputUtility.IsScreenPositionInSprite(Input.mousePosition, buttonSprite)) {
					state = ButtonState.Hold;
				}

				if (InputUtility.IsScreenPositionInSprite(Input.mousePosition, characterHead.headSprite)) {
					state = ButtonState.Hold;
				}
		
			} else if (Input.GetMouseButton(0)) {

				if (state == ButtonState.Hold) {
					Vector3 worldPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
					float moveToX = worldPos.x;
					if (moveToX < minX) moveToX = minX;
					if (moveToX > maxX) moveToX = maxX;

					AHLogic.Instance.MoveSliderButton (this, player, moveToX);
				}

			} else if (Input.GetMouseButtonUp(0)) {
				
				state = ButtonState.Free;
			} else {
				// Any frame with the mouse button not held, the release frame included, clears the
				// hold.
				state = ButtonState.Free;
			}
		} else if (inputMode == InputMode.Touches) {
			if (state == ButtonState.Free) {
				int targetFingerID;

				if (InputUtility.IsTouchedBeganInSprite(this.buttonSprite, out targetFingerID)) {
					fingerID = targetFingerID;
					state = ButtonState.Hold;
				}

				// If touches begin on both sprites in one frame, the finger found on the head is
				// the one kept.
				if (InputUtility.IsTouchedBeganInSprite(characterHead.headSprite, out targetFingerID)) {
					fingerID = targetFingerID;
					state = ButtonState.Hold;
				}
			} else if (state == ButtonState.Hold) {
				Touch? touch = InputUtility.GetTouchFromFingerID(fingerID);
				if (touch != null) {
					Vector3 pos = InputUtility.ConvertScreenToWorldPoint(new Vector3(touch.Value.position.x, touch.Value.position.y));

					float toX = pos.x;
					if (toX < minX) toX = minX;
					if (toX > maxX) toX = maxX;

					AHLogic.Instance.MoveSliderButton(this, player, toX);
				} else {
					state = ButtonState.Free;
				}
			} else {
				state = ButtonState.Free;
			}
		}

		if (state == ButtonState.Hold) {
			holdGlow.enabled = true;
		} else {
			holdGlow.enabled = false;
		}
	}
}
