using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class D_Cement_LittleBuilderInCementPool : MonoBehaviour {
	public static bool cementUnderFoot = false;
}
