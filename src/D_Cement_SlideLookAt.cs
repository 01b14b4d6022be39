using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class D_Cement_SlideLookAt : MonoBehaviour {
	public static bool stopMessageKey = false;
}
