using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class D_CementTargetRotate : MonoBehaviour {
	public static bool cementFull = false;
}
