/*
 * Serializable enum of seven touch-input states, from waiting for touches to camera zoom or
 * rotation.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public enum ControlState {
	
	WaitingForFirstTouch = 0,
	
	WaitingForSecondTouch = 1,
	
	MovingCharacter = 2,
	
	WaitingForMovement = 3,
	
	ZoomingCamera = 4,
	
	RotatingCamera = 5,
	
	WaitingForNoFingers = 6,
}
