using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class Rubble : MonoBehaviour {
	public static bool sleep = false;
	public static bool destroy = false;
	public static bool removeCollider = false;
}
