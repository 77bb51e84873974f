/*
 * Merges the mouse wheel, the left mouse button, one tracked touch and the Fire1 button into a
 * single static cursor, which Update rebuilds each frame and the static getters read. Update
 * writes the shared fields in a fixed order: wheel, mouse button phase, a switch on that phase,
 * touch, then Fire1. Each later source overwrites what an earlier one set. The fields change only
 * inside Update, so an active instance is needed for the getters to report fresh values.
 */
using UnityEngine;

/// <summary>
/// Abstracts mouse & touch input on ios, android and unity editor 
/// </summary>
public class CursorUtils : MonoBehaviour
{
	/// <summary>
	/// Down and Up signal a change of press state. The last block of Update turns either one into
	/// its NoChange form unless Fire1 went down or up in that same frame.
	/// </summary>
	public enum HitState {Up = 0, Down = 1, UpNoChange = 2, DownNoChange = 3};
	private enum MousePhases {Begin = 0, Stationary = 1, Moving = 2, WheelMoving = 3, End = 4};
	
	/// <summary>
	/// Holds the last mouse position seen while the button is held and is compared with the next
	/// frame's position to choose Stationary or Moving. cursorPosition is the value the getters
	/// report.
	/// </summary>
	private static Vector3 currentCursorPosition;
	
	private static HitState cursorState = HitState.UpNoChange;
	private static MousePhases mousePhase;
	private static Vector2 deltaPos;
	private static float  deltaT;
	private static Vector3 cursorPosition = Vector3.zero;
	private static float startTime;
	/// <summary>
	/// Unlike the static fields, this belongs to each instance and starts at 0, so before any touch
	/// is tracked the finger with id 0 is preferred.
	/// </summary>
	private int lastTouchId;
	
	void Update ()
	{	
		//Deal with mouse wheel moves
		if(Input.GetAxis("Mouse ScrollWheel") != 0 )
		{
			// Any wheel movement marks the cursor Down. If the left button is pressed or held, the
			// block below replaces this phase. When the phase survives, the switch overwrites the
			// deltaPos.y set here.
			mousePhase = MousePhases.WheelMoving;
			deltaPos = Vector2.zero;
			deltaPos.y = Input.GetAxis("Mouse ScrollWheel");
			deltaT = Time.deltaTime;
			cursorState = HitState.Down;
		}
		else 
		{
			mousePhase = MousePhases.End;
		}
		
		//Mouse phase & state handling
		if (Input.GetMouseButtonDown(0))
		{
			cursorPosition = Input.mousePosition;
			startTime = Time.time;
			mousePhase = MousePhases.Begin;
		}
		else if (Input.GetMouseButton(0))
		{
			// The else-if is the exact negation, so a held button always ends in one of the two
			// phases, and currentCursorPosition is refreshed either way.
			if(Input.mousePosition == currentCursorPosition)
			{
				mousePhase = MousePhases.Stationary;
				currentCursorPosition = Input.mousePosition;
			}
			else if (Input.mousePosition != currentCursorPosition)
			{
				mousePhase = MousePhases.Moving;
				currentCursorPosition = Input.mousePosition;
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			mousePhase = MousePhases.End;
		}
		
		//Special cases (Wheel Scrolls, Mouse Phase Handling)
		switch (mousePhase)
		{
			case MousePhases.Begin:
				cursorState = HitState.Down;
			break;
			case MousePhases.Moving:
				if(cursorState == HitState.Down) cursorState = HitState.DownNoChange;
				else if(cursorState == HitState.Up) cursorState = HitState.UpNoChange;
					// The delta is the change since the last frame, and the cursor follows the
					// pointer, as with touch.
					deltaPos = Input.mousePosition - cursorPosition;
					cursorPosition = Input.mousePosition;
					deltaT = Time.deltaTime;
			break;
			case MousePhases.WheelMoving:
			{
				// The axis is scaled by -200, so a value of 0.1 gives deltaPos.y = -20, with the
				// sign reversed. deltaPos.x keeps the zero set earlier.
				deltaPos.y =  Input.GetAxis("Mouse ScrollWheel") * -200;
				deltaT = Time.deltaTime;
			}
			break;
			case MousePhases.Stationary:
			{
				if(cursorState == HitState.Down) cursorState = HitState.DownNoChange;
				else if(cursorState == HitState.Up) cursorState = HitState.UpNoChange;
				deltaT = 0;
				deltaPos = Vector2.zero;
			}
			break;
			case MousePhases.End:
				cursorState = HitState.Up;
			break;
		}
		
		//Alternatively use touch (Take precedence over mouse phases.  Mobile)
		if (Input.touchCount > 0){

			Touch touch = new Touch();
			
	        for (int i = 0; i < Input.touches.Length; i++)
	        {
	            Touch curTouch = Input.touches[i];
	            if (curTouch.fingerId == lastTouchId)
	            {
	                touch = curTouch;
	                break;
	            }
				// A non-matching iteration falls back to touch 0, and a later match overwrites it.
				// Example: ids 3 and 5 with lastTouchId 5 give touch 5, while ids 3 and 4 give
				// touch 3.
				touch = Input.GetTouch(0);
	        }
	        lastTouchId = touch.fingerId;
			cursorPosition = new Vector3(touch.position.x, touch.position.y, 0);
			if(touch.phase == TouchPhase.Began)
			{
				cursorState = HitState.Down;
			}
			else if(touch.phase == TouchPhase.Moved)
			{
				if(cursorState == HitState.Down) cursorState = HitState.DownNoChange;
				else if(cursorState == HitState.Up) cursorState = HitState.UpNoChange;
						
				deltaPos = touch.deltaPosition;
				deltaT = touch.deltaTime;
			}
			else if(touch.phase == TouchPhase.Stationary)
			{
				if(cursorState == HitState.Down) cursorState = HitState.DownNoChange;
				else if(cursorState == HitState.Up) cursorState = HitState.UpNoChange;
			}
			else if(touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
			{
				cursorState = HitState.Up;
			}
		}
		
		// Fire1 decides last. Otherwise a Down or Up left by the earlier steps becomes
		// DownNoChange or UpNoChange before Update returns.
		if(Input.GetButtonDown("Fire1"))
		{
			cursorState = HitState.Down;
		}
		else if(Input.GetButtonUp("Fire1"))
		{
			cursorState = HitState.Up;
		}
		else if(cursorState == HitState.Down)
		{
			cursorState = HitState.DownNoChange;
		}
		else if(cursorState == HitState.Up)
		{
			cursorState = HitState.UpNoChange;
		}
	}
	
	/// <summary>
    /// Return the change in position of the mouse or touch.
    /// </summary>
	public static Vector2 deltaPosition()
	{
		return deltaPos;
	}
	
	public static float deltaTime()
	{
		return deltaT;
	}
	
	/// <summary>
    /// Returns a ray from mouse to screen or touch to screen based on cursor input state
    /// </summary>
	public static Ray ray(Camera cam)
	{
		// Only UpNoChange yields a default Ray. Up still gives a ray through the release position.
		if(cursorState == HitState.Down || cursorState == HitState.DownNoChange || cursorState == HitState.Up)
		{
			if(cam == null) 
			{
				cam = Camera.main;
			}
			return cam.ScreenPointToRay(cursorPosition);
		}
		else
		{
			return new Ray();
		}
	}
	
	public static Ray ray()
	{
		return ray(Camera.main);
	}
	
	public static HitState hitState()
	{
		return cursorState;
	}

	/// <summary>
    /// Get the position of the touch or mouse on screen.
    /// </summary>
	public static Vector3 cursorPositionPx()
	{
		return cursorPosition;
	}
	
	/// <summary>
    /// Returns a cursor's 3D position in Cartesian space
    /// </summary>
	public static Vector3 cursorPosition3D(float distFromCam, Camera cam)
	{
		Vector3 pos = cam.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distFromCam));
		return pos;
	}
	
	public static Vector3 cursorPosition3D(float distFromCam)
	{
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distFromCam));
		return pos;
	}
	
	/// <summary>
	/// The depth passed is the straight-line distance between the two positions. It equals view
	/// depth only for an object on the camera's forward axis.
	/// </summary>
	public static Vector3 cursorPosition3D(GameObject obj, Camera cam)
	{
		Vector3 pos = cam.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distanceFromCam(obj, cam)));
		return pos;
	}
	
	public static Vector3 cursorPosition3D(GameObject obj)
	{
		Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distanceFromCam(obj, Camera.main)));
		return pos;
	}
	
	public static float distanceFromCam(GameObject obj, Camera cam)
	{
		float dist = Vector3.Distance(obj.transform.position, cam.transform.position);
		return dist;
	}
	
	public static float distanceFromCam(GameObject obj)
	{
		float dist = Vector3.Distance(obj.transform.position, Camera.main.transform.position);
		return dist;
	}
}
