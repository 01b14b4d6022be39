using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class BusStop : MonoBehaviour {
	public static bool busrun = false;
}
