/*
 * Serializable enum naming the three axes X, Y and Z as 0–2.
 */
using System;
using Boo.Lang;
using UnityEngine;



[Serializable]
public enum ConstraintAxis {
	
	X = 0,
	
	Y = 1,
	
	Z = 2,
}
