using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class F_Roof_CraneAudios : MonoBehaviour {
	public static bool hookState = false;
}
