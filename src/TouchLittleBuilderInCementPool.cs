using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class TouchLittleBuilderInCementPool : MonoBehaviour {
	public static bool move = false;
}
