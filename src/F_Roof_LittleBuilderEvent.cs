using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class F_Roof_LittleBuilderEvent : MonoBehaviour {
	public static int coverStep = 1;
}
