using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class TruckControl : MonoBehaviour {
	public static bool havecar1 = false;
	public static bool havecar2 = false;
	public static bool havecar3 = false;
	public static bool havecar4 = false;
}
