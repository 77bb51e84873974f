using UnityEngine;

/// <summary>
/// Turns mouse drags and the first touch into one swipe per press, raised through swipeEvent. The
/// swiped flag blocks further swipes until the press ends.
/// </summary>
public class SwipeDetect : MonoBehaviour 
{
	private float				startTime;
	
	private Vector2				startPos;
	
	// Used to differentiate between ready to listen for mouse events, but not started dragging
	private Vector3 			mouseStartPosition;
	
	private bool				swiped	= false;
	
	public enum SwipeDirection
	{
		None,
		Up,
		Down,
		Left,
		Right,
		Turbo
	}
	
	private enum SwipePhases
	{
		Begin,
		Stationary,
		Swiping,
		End
	}
	
	// Increase these to decrease sensitivity of swipe detection, or decrease them to increase sensitivity
	public float 				minSwipeDistH  		= 14f;
	public float 				minSwipeDistV  		= 14f;
	
	public float 				maxSwipeTime  		= 0.5f;
	
	/// <summary>
	/// Drift allowed on the other axis as a share of screen size: on a 1080 px wide screen, 0.15384
	/// gives about 166 px.
	/// </summary>
	public float 				comfortZoneRatioH 	= 0.15384f;
	public float 				comfortZoneRatioV 	= 0.15384f;
	
	private SwipePhases			swipePhase;
	
	public static event 		System.Action<SwipeDirection>swipeEvent;

	private static SwipeDirection			lastSwipe = SwipeDirection.None;
	
	void Update() 
	{
		if (Input.GetMouseButtonDown(0)) 
		{
			mouseStartPosition = Input.mousePosition;
			swipePhase = SwipePhases.Begin;
		}
		else if(Input.GetMouseButton(0))
		{
			// If mouse hasn't moved since mousedown
			if(Input.mousePosition == mouseStartPosition)
			{
				swipePhase = SwipePhases.Stationary;
			}
			// Mouse has moved since mousedown
			else if(Input.mousePosition != mouseStartPosition)
			{
				swipePhase = SwipePhases.Swiping; 
			}
		}
		else if (Input.GetMouseButtonUp(0)) 
		{
			swipePhase = SwipePhases.End;
		}
		
		// swipePhase keeps its last value when no button is held, so after End it runs End again
		// every frame until the next press.
		switch(swipePhase)
		{
			case SwipePhases.Begin:
				lastSwipe = SwipeDirection.None;
				// Only the mouse path starts the timer here; touch sets it in TouchPhase.Began.
				startTime = Time.time;
				
				startTime = Time.time;
				break;
			
			case SwipePhases.Stationary:
				if(swiped && lastSwipe != SwipeDirection.None)
				{
					lastSwipe = SwipeDirection.None;
				}
				break;
			
			case SwipePhases.Swiping:
				if(swiped && lastSwipe != SwipeDirection.None)
				{
					lastSwipe = SwipeDirection.None;
				}
				
				//vertical swipe
				if (Mathf.Abs (Input.mousePosition.x - mouseStartPosition.x) < Screen.width*comfortZoneRatioH)
				{
					if(!swiped)
					{
						// Deal time & distance calc for swipe
						float deltaTime 	= Time.time - startTime;
						Vector3 _startPos	= new Vector3(0, mouseStartPosition.y,0);
						Vector3 _endPos		= new Vector3(0, Input.mousePosition.y,0);
						
						Vector3 subtractVec = _endPos - _startPos;
						float deltaDist = subtractVec.magnitude;
						
						// Is _time and _distance within accepted parameters of a swipe?
						if(deltaTime < maxSwipeTime && deltaDist > minSwipeDistV)
						{
							// Determine if mouse moved negative or positive in relation to initial point
							float deltaSwipe = Mathf.Sign(Input.mousePosition.y - mouseStartPosition.y);
							// Mouse moved positive
							if(deltaSwipe > 0)
							{
								lastSwipe = SwipeDirection.Up;
								if(swipeEvent != null){
									swipeEvent(SwipeDirection.Up);
								}
							}
							// Mouse moved negative
							else if(deltaSwipe < 0)
							{
								lastSwipe = SwipeDirection.Down;
								if(swipeEvent != null){
									swipeEvent(SwipeDirection.Down);
								}
							}
							swiped = true;
						}
					}
				}
				
				//Horizontal Swipe
				if (Mathf.Abs(Input.mousePosition.y - mouseStartPosition.y) < Screen.height*comfortZoneRatioV)
				{
					if(!swiped)
					{
						// Deal time & distance calc for swipe
						float deltaTime 	= Time.time - startTime;
						Vector3 _startPos	= new Vector3(mouseStartPosition.x,0,0);
						Vector3 _endPos		= new Vector3(Input.mousePosition.x,0,0);
						
						Vector3 subtractVec = _endPos - _startPos;
						float deltaDist = subtractVec.magnitude;
						
						// Is _time and _distance within accepted parameters of a swipe?
						if(deltaTime < maxSwipeTime && deltaDist > minSwipeDistH)
						{
							// Determine if mouse moved negative or positive in relation to initial point
							float deltaSwipe = Mathf.Sign(Input.mousePosition.x - mouseStartPosition.x);
							// Mouse moved positive
							if(deltaSwipe > 0)
							{
								lastSwipe = SwipeDirection.Right;
								if(swipeEvent != null){ swipeEvent(SwipeDirection.Right); print("Right Swipe"); }
							}
							// Mouse moved negative
							else if(deltaSwipe < 0)
							{
								lastSwipe = SwipeDirection.Left;
								if(swipeEvent != null){ swipeEvent(SwipeDirection.Left); print("Left Swipe"); }
							}
							swiped = true;
						}
					}
				}
				break;
			
			case SwipePhases.End:
				if(lastSwipe != SwipeDirection.None)
				{
					lastSwipe = SwipeDirection.None;
				}
				swiped = false;
				break;
		}
		
		// Only the first touch is read. Touch and the mouse path share startTime, swiped and
		// lastSwipe, so on platforms that also report touches as mouse input both paths can act on
		// the same press.
		if (Input.touchCount>0)
        {
			Touch touch = Input.GetTouch(0);
			
			switch(touch.phase)
			{
				case TouchPhase.Began:
					lastSwipe = SwipeDirection.None;
					startPos = touch.position;
					startTime = Time.time;
					break;
					
				case TouchPhase.Stationary:
				if(swiped && lastSwipe != SwipeDirection.None)
				{
					lastSwipe = SwipeDirection.None;
				}
				break;
			
			case TouchPhase.Moved:
				if(swiped && lastSwipe != SwipeDirection.None)
				{
					lastSwipe = SwipeDirection.None;
				}
				
				//vertical swipe
				if (Mathf.Abs (touch.position.x -startPos.x) < Screen.width*comfortZoneRatioH)
				{
					if(!swiped)
					{
						// Deal time & distance calc for swipe
						float deltaTime 	= Time.time - startTime;
						Vector3 _startPos	= new Vector3(0, startPos.y,0);
						Vector3 _endPos		= new Vector3(0, touch.position.y,0);
						
						Vector3 subtractVec = _endPos - _startPos;
						float deltaDist = subtractVec.magnitude;
						
						// Is _time and _distance within accepted parameters of a swipe?
						if(deltaTime < maxSwipeTime && deltaDist > minSwipeDistV)
						{
							// Determine if touch moved negative or positive in relation to initial point
							float deltaSwipe = Mathf.Sign(touch.position.y - startPos.y);
							// Touch moved positive
							if(deltaSwipe > 0)
							{
								lastSwipe = SwipeDirection.Up;
								if(swipeEvent != null){
									swipeEvent(SwipeDirection.Up);
								}
							}
							// Touch moved negative
							else if(deltaSwipe < 0)
							{
								lastSwipe = SwipeDirection.Down;
								if(swipeEvent != null){
									swipeEvent(SwipeDirection.Down);
								}
							}
							swiped = true;
						}
					}
				}
				
				//Horizontal Swipe
				if (Mathf.Abs(touch.position.y - startPos.y) < Screen.height*comfortZoneRatioV)
				{
					if(!swiped)
					{
						// Deal time & distance calc for swipe
						float deltaTime 	= Time.time - startTime;
						Vector3 _startPos	= new Vector3(startPos.x,0,0);
						Vector3 _endPos		= new Vector3(touch.position.x,0,0);
						
						Vector3 subtractVec = _endPos - _startPos;
						float deltaDist = subtractVec.magnitude;
						
						// Is _time and _distance within accepted parameters of a swipe?
						if(deltaTime < maxSwipeTime && deltaDist > minSwipeDistH)
						{
							// Determine if touch moved negative or positive in relation to initial point
							float deltaSwipe = Mathf.Sign(touch.position.x - startPos.x);
							// Touch moved positive
							if(deltaSwipe > 0)
							{
								lastSwipe = SwipeDirection.Right;
								if(swipeEvent != null){
									swipeEvent(SwipeDirection.Right);
								}
							}
							// Touch moved negative
							else if(deltaSwipe < 0)
							{
								lastSwipe = SwipeDirection.Left;
								if(swipeEvent != null){
									swipeEvent(SwipeDirection.Left);
								}
							}
							swiped = true;
						}
					}
				}
				break;
			
			case TouchPhase.Ended:
			case TouchPhase.Canceled:
				if(lastSwipe != SwipeDirection.None)
				{
					lastSwipe = SwipeDirection.None;
				}
				swiped = false;
				break;
			}
		}
		else if(lastSwipe != SwipeDirection.None)
		{
			lastSwipe = SwipeDirection.None;
		}
	}
}
