using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class A_ResetScene : MonoBehaviour {
	public static bool destroyOldBricks = false;
}
