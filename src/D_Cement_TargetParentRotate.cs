using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class D_Cement_TargetParentRotate : MonoBehaviour {
	public static bool key = false;
}
