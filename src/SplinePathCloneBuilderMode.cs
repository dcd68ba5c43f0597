using UnityEngine;

/// <summary>
/// Mode for SplinePath cloning
/// </summary>
public enum SplinePathCloneBuilderMode {		
	/// <summary>
	/// Order gives the underlying values 0 and 1.
	/// </summary>
	CloneIndividual, ///<summary>Using one curvy spline for each cloned game object</summary>
	CloneGroup, ///<summary>Using one curvy spline for all cloned gamobject</summary>
}
