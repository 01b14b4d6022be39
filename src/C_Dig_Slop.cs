using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class C_Dig_Slop : MonoBehaviour {
	public static bool dig = false;
}
