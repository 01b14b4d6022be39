using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class C_AudioControl : MonoBehaviour {
	public static bool movingToEmptyWall = false;
}
