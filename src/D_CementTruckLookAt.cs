using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class D_CementTruckLookAt : MonoBehaviour {
	public static bool slideLookAtKey = false;
}
