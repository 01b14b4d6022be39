using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class F_Roof_LittleBuilderOnGround : MonoBehaviour {
	public static bool scriptEnable = true;
}
