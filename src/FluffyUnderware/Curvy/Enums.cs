/*
 * Enums for spline update timing, interpolation, clamping, orientation and gizmo display, mostly
 * outside the namespace.
 */
using UnityEngine;

namespace FluffyUnderware.Curvy{
	public enum CurvyUpdateMethod {
		Update,
		LateUpdate,
		FixedUpdate
	}
}

public enum CurvyInterpolation { Linear, CatmulRom, TCB, Bezier }
public enum CurvyClamping { Clamp, Loop, PingPong }
public enum CurvyInitialUpDefinition { ControlPoint, MinAxis }


public enum CurvyOrientation { None, Tangent, ControlPoints, }
public enum CurvyOrientationSwirl { None, Segment,Spline }

[System.Flags]
public enum CurvySplineGizmos {
	
	None = 0,
	/// <summary>
	/// Flags start at bit 1 (value 2), and All sets the low sixteen bits.
	/// </summary>
	Curve =  1 << 1, 	
	Approximation = 1 << 2, 	
	Tangents = 1 << 3,
	Orientation = 1 << 4,
	Labels=1 << 5,
	UserValues = 1<<6,
	Network=1<<7,
	All = 0xFFFF
	
}
