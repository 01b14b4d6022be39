using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class B_BrickWindBag : MonoBehaviour {
	public static float wStart = 0.0f;
	public static float wEnd = 0.0f;
	public static float iStart = 0.74f;
	public static float iEnd = 0.94f;
	public static float bSpeed = 0.0f;
	public static float iSpeed = 0.0f;
}
