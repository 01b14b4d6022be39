using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class D_Cement_CementSlide : MonoBehaviour {
	public static bool animated = false;
	public static float loopStartTime = 0.4f;
	public static float loopEndTime = 0.9f;
	public static bool loop = false;
	public static bool destroyKey = false;
}
