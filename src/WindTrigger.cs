using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class WindTrigger : MonoBehaviour {
	public static bool windKey = false;
	public static bool windBrowing = false;
}
