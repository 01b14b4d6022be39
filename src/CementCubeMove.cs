using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class CementCubeMove : MonoBehaviour {
	public static bool isScene = true;
}
