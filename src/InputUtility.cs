/*
 * Reads Unity touch input and tests it against sprites, world bounds or screen regions, with every
 * query gated by the shared disabledInput flag. Public queries choose an InBoundCondition that
 * tests a screen-pixel touch either in pixel space or after converting it to world space, then
 * pass it to GetTouchState. GetTouchState maps the phase of the first matching touch to a
 * TouchState. Screen-to-world conversion uses the given camera, or Camera.main when none is
 * passed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TouchInfo
{
	public TouchState touchState;
	public Vector3 touchPos;
}

public static class InputUtility
{
	/// <summary>
	/// Tests a screen-pixel touch position against bounds; the chosen implementation decides
	/// whether the bounds are in pixels or in world units.
	/// </summary>
	private delegate bool InBoundCondition(Vector3 position, Bounds bounds);
	
	/// <summary>
	/// Static and shared by every caller; while it is true, queries return Disabled, false or an
	/// empty list instead of reading touches.
	/// </summary>
	public static bool disabledInput = false;
	
	/// <summary>
	/// Gets the input mode.
	/// </summary>
	/// <returns>The input mode.</returns>
	public static InputMode GetInputMode()
	{
		return InputMode.Touches;
	}

	public static void DisableInput()
	{
		disabledInput = true;
	}

	public static void EnableInput()
	{
		disabledInput = false;
	}
	
	/// <summary>
	/// Determines if finger last ID touched is within the sprite in parameter.
	/// </summary>
	/// <returns><c>true</c> if is touched in  the specified sr; otherwise, <c>false</c>.</returns>
	/// <param name="hash">Hash.</param>
	/// <param name="camera">Camera.If null, use the Camera.Main</param>
	public static bool IsTouchedBeganInSprite(SpriteRenderer sr, out int hash, Camera camera = null)
	{
		if(disabledInput) {
			hash = 0;
			return false;
		} else {
			foreach(Touch t in Input.touches) {
				Vector3 pos = ConvertScreenToWorldPoint(t.position, camera);
				// Zeroing z places the point on the z 0 plane, so a sprite's bounds contain it
				// only if they span z 0.
				pos.z = 0f;
				// Only a touch that began this frame inside the sprite counts. Its fingerId is
				// handed back so the caller can follow that finger later, for example with
				// GetTouchFromFingerID.
				if(t.phase == TouchPhase.Began) {
					if(sr.bounds.Contains(pos)) {
						hash = t.fingerId;
						return true;
					}
				}
			}
			
			hash = 0;
			return false;
		}
	}

	public static bool IsScreenPositionInSprite(Vector3 pos, SpriteRenderer sr, Camera camera = null) {
		Vector3 worldPos = ConvertScreenToWorldPoint(pos, camera);
		worldPos.z = 0f;
		if(sr.bounds.Contains(worldPos)) {
			return true;
		} else {
			return false;
		}
	}

	public static Vector3 ConvertScreenToWorldPoint(Vector3 vec, Camera camera = null)
	{
		if(camera != null) {
			if(!camera.orthographic) {
				// For a perspective camera, the z given to ScreenToWorldPoint is the depth from
				// the camera. A camera at z -10 gets depth 10, which lands the point on z 0.
				// Orthographic cameras keep vec as it is.
				vec.z = -camera.transform.position.z;
			}
			return camera.ScreenToWorldPoint(vec);
		} else {
			if(!Camera.main.orthographic)
			{
				vec.z = -Camera.main.transform.position.z;
			}
			
			return Camera.main.ScreenToWorldPoint(vec);
		}
	}

	/// <summary>
	/// Gets the Touch by fingerID. Null if doesnt exist
	/// </summary>
	/// <returns>The touch from finger I.</returns>
	/// <param name="fingerID">Finger I.</param>
	public static Touch? GetTouchFromFingerID(int fingerID)
	{
		// Returns the first touch with this finger id, or null once that finger is gone.
		int index = Array.FindIndex<Touch>(Input.touches, p => p.fingerId == fingerID);
		if(index != -1) {
			return Input.touches[index];
		}
		
		return null;
	}
	
	// 4 parts vertical
	// 1: 0-25%
	// 2: 25-50%
	// 3: 50-75%
	// 4: 75-100%
	public static bool IsTouchedScreenPartHorizontal(int part, int fromTotalOf, bool upperPart)
	{
		if(part <= 0 || part > fromTotalOf) // not zero indexed
		{
			Debug.LogError("Invalid part! (not zero-indexed)");
			return false;
		}
		
		InBoundCondition ibc = IsPixelTouchInPixelBounds;
		
		// Screen.width / fromTotalOf is integer division. Each region is the column of one part,
		// limited to the upper or lower half of the screen. On a 1000x600 screen, upper part 2 of
		// 4 gets centre (375, 450) and size (250, 300).
		float width = Screen.width / fromTotalOf;
		Vector3 pos = new Vector3((part - 1) * width + width / 2, upperPart ? Screen.height * 3/4 : Screen.height / 4, 0);
		Vector3 size = new Vector3(width, Screen.height / 2, 1);
		Bounds regionBound = new Bounds(pos, size);
		
		// Reports true only on the frame a touch begins inside the region.
		return IsTouched(ibc, regionBound);
	}
	
	/// <summary>
	/// Return if User has touched in this sprite, regardless of the TouchPhase
	/// </summary>
	public static TouchState GetTouchStateInSprite(SpriteRenderer sr)
	{
		InBoundCondition ibc = IsPixelTouchInWorldBounds;
		return GetTouchState(ibc, sr.bounds);
	}
	
	public static TouchState GetTouchStateInBounds(Bounds b)
	{
		InBoundCondition ibc = IsPixelTouchInWorldBounds;
		return GetTouchState(ibc, b);
	}
	
	public static TouchState GetTouchStateAnywhere(out Vector3 position)
	{
		return GetTouchStateAndPosition(out position);
	}

	public static List<TouchInfo> GetListTouchInfoAnywhere()
	{
		List<TouchInfo> list = new List<TouchInfo>();
		// With input disabled the list is empty, the same result as having no touches.
		if(disabledInput) {
			return list;
		}
		
		foreach(Touch finger in Input.touches) {
			if(finger.phase == TouchPhase.Began) {
				// Began becomes Begin, Moved or Stationary becomes Hold, and any other phase
				// becomes Release. Positions stay in screen pixels.
				list.Add(new TouchInfo() { touchState = TouchState.Begin, touchPos = finger.position});
			}
			else if(finger.phase == TouchPhase.Moved || finger.phase == TouchPhase.Stationary) 	
			{
				list.Add(new TouchInfo() { touchState = TouchState.Hold, touchPos = finger.position});
			}
			else {
				list.Add(new TouchInfo() { touchState = TouchState.Release, touchPos = finger.position});
			}
		}
		return list;
	}
	
	/// <summary>
	/// Checks if the pixel position is in 2D bounds.
	/// </summary>
	/// <returns><c>true</c>, if pixel touch in pixel bounds was ised, <c>false</c> otherwise.</returns>
	private static bool IsPixelTouchInPixelBounds(Vector3 tp, Bounds bound)
	{
		// The region bounds have depth 1 and are centred on z 0, so zeroing z leaves only x and y
		// to decide the result.
		tp.z = 0;
		return bound.Contains(tp);
	}
	
	private static bool IsPixelTouchInWorldBounds(Vector3 tp, Bounds bound)
	{
		//	Bounds are dimensions in world position.
		tp = ConvertScreenToWorldPoint(tp);
		tp.z = 0;
		return bound.Contains(tp);
	}
	
	private static bool IsTouched(InBoundCondition condition, Bounds bound)
	{
		return GetTouchState(condition, bound) == TouchState.Begin ? true : false;
	}
	
	private static TouchState GetTouchState(InBoundCondition condition, Bounds bound)
	{
		if(disabledInput) {
			return TouchState.Disabled;
		}
		
		// The first touch that meets the condition decides the state. With no matching touch the
		// result is Release, so Release also means that nothing touched.
		foreach(Touch t in Input.touches) {
			Vector3 tp = (Vector3)t.position;
			
			if(condition(tp, bound)) {
				if(t.phase == TouchPhase.Began) {
					return TouchState.Begin;
				}
				else if(t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary)
				{
					return TouchState.Hold;
				}
				else {
					return TouchState.Release;
				}
			}
		}
		return TouchState.Release;
	}
	
	private static TouchState GetTouchStateAndPosition(out Vector3 position)
	{
		if(disabledInput) {
			position = Vector3.zero;
			return TouchState.Disabled;
		}
		
		// position comes from the mouse, not from a touch, and only the first touch in the list
		// decides the state because every branch returns.
		position = Input.mousePosition;
		foreach(Touch t in Input.touches) {
			if(t.phase == TouchPhase.Began) {
				return TouchState.Begin;
			}
			else if(t.phase == TouchPhase.Moved || t.phase == TouchPhase.Stationary) {
				return TouchState.Hold;
			}
			else {
				return TouchState.Release;
			}
		}
		return TouchState.Release;
	}
}
