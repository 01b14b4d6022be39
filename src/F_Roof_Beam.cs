using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class F_Roof_Beam : MonoBehaviour {
	public static bool beamInHightPosition = false;
	public static bool beamNearPosition = false;
}
