/*
 * Polls touches each frame and turns them into gesture events. Two touches give a signed rotation
 * in degrees, a zoom delta and a midpoint pan in inches. One touch gives a finger move in inches
 * or, once its accumulated drag passes 55% of the screen width or height, a swipe. Each branch
 * stores last frame's values in the old fields and clears the other branch's, so the first frame
 * after the touch count changes only records values. With Debuging on, every event also adds its
 * name to an on-screen log.
 */
using System;
using UnityEngine;

public class GestureHandler : MonoBehaviour
{
	#region events
	public Action<float> OnZoom = (float f) => {};
	public Action<Vector2> OnFingerMove = (Vector2 f) => {};
	public Action<Vector2> OnDoubleFingerMove = (Vector2 f) => {};
	public Action<float> OnFingerRotation = (float f) => {};	
	public Action OnLeftSwipe = () => {};
	public Action OnRightSwipe = () => {};
	public Action OnTopSwipe = () => {};
	public Action OnBottomSwipe = () => {};
	#endregion
	private float oldZoomDistance;
	// for scale calculation
	private float currentZoom = 1f;
	private Vector2 oldLineBetweenTouch = Vector2.zero;
	private Vector2 oldSingleTouchPosition = Vector2.zero;
	private Vector2 oldCenterBetweenTwoTouch = Vector2.zero;
	private Vector2 swipeData = Vector2.zero;
	private float ScreenDiagonal;
	private float dpi;
	private string debugString = string.Empty;
	private int addStringDebugCallCount = 0;
	public bool Debuging = true;
	
	// Use this for initialization
	void Start()
	{
		if(Debuging)
		{
			OnZoom += (float delta) => {AddStringToDebug("OnZoom");};
			OnFingerRotation += (float delta) => {AddStringToDebug("OnFingerRotation");};
			OnFingerMove += (Vector2 delta) => {AddStringToDebug("OnFinderMove");};
			OnDoubleFingerMove += (Vector2 delta) => {AddStringToDebug("OnDoubleFingerMove");};
			OnLeftSwipe += () => {AddStringToDebug("OnLeftSwipe");};
			OnRightSwipe += () => {AddStringToDebug("OnRightSwipe");};
			OnTopSwipe += () => {AddStringToDebug("OnTopSwipe");};
			OnBottomSwipe += () => {AddStringToDebug("OnBottomSwipe");};
			
		}
		// The diagonal in pixels scales zoom. At 1920x1080 it is about 2203, so a pinch widening
		// by 220 pixels adds about 0.1.
		ScreenDiagonal = (float)Math.Sqrt(Math.Pow(Screen.height,2) + Math.Pow(Screen.width,2));
		dpi = Screen.dpi;
		// Screen.dpi reads 0 when unknown, so a fallback of 250 keeps the inch conversions from
		// dividing by zero.
		if(Math.Abs(dpi) < 0.001f)
		{
			dpi = 250;
		}
	}
	
	
	void Update()
	{
		
		//Touch handling, pan zoom and rotate
		if (Input.touchCount >= 2)
		{
			// Store both touches.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);
			
			float angle = 0f;
			Vector2 newLineBetweenTouch = touchZero.position - touchOne.position;

			// Vector2.zero means there is no previous frame. Vector2.Angle is unsigned, so a
			// positive cross product z, which marks a counterclockwise turn, makes the angle
			// negative.
			if (oldLineBetweenTouch != Vector2.zero) {
				angle = Vector2.Angle(oldLineBetweenTouch, newLineBetweenTouch);
				Vector3 cross = Vector3.Cross(oldLineBetweenTouch,newLineBetweenTouch);
				
				if (cross.z > 0)
				{
				   angle = -angle;   
				}
				if(angle != 0f)
				{
					OnFingerRotation.Invoke(angle);
				}
			}
			
			float distanceTouch = Vector2.Distance(touchZero.position, touchOne.position);
			
			// Zoom moves by the distance change over the diagonal and is clamped at 0. For
			// example, currentZoom 1 with the distance going from 500 to 280 on a 2203 diagonal
			// gives about 0.9, so OnZoom receives about -0.1.
			if(oldZoomDistance != 0)
			{
				float newZoom = currentZoom;
				float increment = oldZoomDistance > distanceTouch ? -1f : 1f;
				newZoom += Math.Abs(oldZoomDistance - distanceTouch) / ScreenDiagonal * increment;
				if(newZoom < 0)
				{
					newZoom = 0;
				}
				var zoomDelta = newZoom - currentZoom;
				if(zoomDelta != 0)
				{
					OnZoom.Invoke(zoomDelta);
				}
				currentZoom = newZoom;
			}
			
			Vector2 centerBetweenTwoTouch = (touchZero.position + touchOne.position)/2 ;
			
			if(oldCenterBetweenTwoTouch != Vector2.zero)
			{
				Vector2 delta = centerBetweenTwoTouch - oldCenterBetweenTwoTouch;
				// The midpoint shift is converted to inches: 50 pixels at 250 dpi gives 0.2.
				Vector2 deltaInInch = new Vector2(delta.x / dpi, delta.y / dpi);
				if(deltaInInch != Vector2.zero)
				{
					OnDoubleFingerMove.Invoke(deltaInInch);
				}
			}
			
			oldCenterBetweenTwoTouch = centerBetweenTwoTouch;
			oldZoomDistance = distanceTouch;
			oldLineBetweenTouch = newLineBetweenTouch;
			
			// Clearing the single-touch state stops a finger left over from a pinch from being
			// read as one long drag.
			oldSingleTouchPosition = Vector2.zero;
			swipeData = Vector2.zero;
		}
		// Single touch handler
		else if(Input.touchCount == 1)
        {
		  oldZoomDistance = 0;
		  oldLineBetweenTouch = Vector2.zero;
		  oldCenterBetweenTwoTouch = Vector2.zero;
		  
		  Vector2 newTouchPosition = Input.GetTouch(0).position;
		  if(oldSingleTouchPosition != Vector2.zero)
		  {
			Vector2 delta = newTouchPosition - oldSingleTouchPosition;
			Vector2 deltaInInch = new Vector2(delta.x / dpi, delta.y / dpi);
			if(deltaInInch != Vector2.zero)
			{
				// swipeData sums raw pixel deltas, and horizontal is tested first. On a 1080-wide
				// screen, a net drag past 594 pixels to the right fires OnRightSwipe and restarts
				// the sum. Below both thresholds, the move goes to OnFingerMove.
				swipeData += delta;
				if (Math.Abs(swipeData.x) > Screen.width * 0.55)
				{
					if(swipeData.x > 0)
					{
						OnRightSwipe.Invoke();
					}
					else
					{
						OnLeftSwipe.Invoke();
					}
					swipeData = Vector2.zero;
				}
				else if (Math.Abs(swipeData.y) > Screen.height * 0.55)
				{
					if(swipeData.y > 0)
					{
						OnTopSwipe.Invoke();
					}
					else
					{
						OnBottomSwipe.Invoke();
					}
					swipeData = Vector2.zero;
				}
				else
				{
					OnFingerMove.Invoke(deltaInInch);
				}						
			}
		  }
		  oldSingleTouchPosition = newTouchPosition;
        }
        else
        {
           // With no touches, all state is reset so the next touch starts fresh.
           oldZoomDistance = 0;
		   oldLineBetweenTouch = Vector2.zero;
		   oldSingleTouchPosition = Vector2.zero;
		   oldCenterBetweenTwoTouch = Vector2.zero;
		   swipeData = Vector2.zero;
        }
		
	}
	
	void OnGUI()
	{
		if(Debuging)
		{
			GUI.skin.box.alignment = TextAnchor.LowerLeft;
			GUI.Box(new Rect(10, 10, Screen.width - 20, Screen.height - 20), debugString);
		}
	}
	
	private void AddStringToDebug(string str)
	{
		debugString += str;
		debugString += "\n";
		addStringDebugCallCount++;
		// After 120 calls, each new line drops the oldest one, so the log keeps the latest 120
		// lines.
		if(addStringDebugCallCount > 120)
		{
			int index = debugString.IndexOf("\n");
			debugString = debugString.Remove(0, index+1);
		}
		
	}
	
}
