/*
 * Turns key presses into SwipeDetect.SwipeDirection values and raises them through a static event,
 * so listeners get directions from keys.
 */
using UnityEngine;
using System;

public class KeyboardControl : MonoBehaviour
{
	/// <summary>
	/// The event is null until something subscribes, hence the checks before each raise.
	/// </summary>
	public static event Action<SwipeDetect.SwipeDirection> keyboardEvent;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// At most one event fires per frame; Right, Left, Space, then Up are tested in that order,
		// with Space giving Up and UpArrow giving None.
		if(Input.GetKeyDown(KeyCode.RightArrow))
		{
			if(keyboardEvent != null) 
				keyboardEvent(SwipeDetect.SwipeDirection.Right);
		} 
		else if (Input.GetKeyDown(KeyCode.LeftArrow))
		{
			if(keyboardEvent != null) 
				keyboardEvent(SwipeDetect.SwipeDirection.Left);
		}
		else if(Input.GetKeyDown(KeyCode.Space))
		{
			if(keyboardEvent != null) 
				keyboardEvent(SwipeDetect.SwipeDirection.Up);
		}
		else if(Input.GetKeyDown(KeyCode.UpArrow))
		{
			if(keyboardEvent != null) 
				keyboardEvent(SwipeDetect.SwipeDirection.None);
		}
	}
}
