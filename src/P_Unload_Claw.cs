using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class P_Unload_Claw : MonoBehaviour {
	public static float[] distance = new float[8];
}
