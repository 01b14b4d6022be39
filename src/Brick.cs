using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class Brick : MonoBehaviour {
	public static bool touchWindButton = false;
	public static bool canTapWindButton = true;
	public static bool key = true;
}
