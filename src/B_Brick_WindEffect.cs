using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class B_Brick_WindEffect : MonoBehaviour {
	public static bool blowing = false;
}
