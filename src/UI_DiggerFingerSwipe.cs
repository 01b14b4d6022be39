using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class UI_DiggerFingerSwipe : MonoBehaviour {
	public static bool key = false;
}
