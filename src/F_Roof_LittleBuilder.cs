using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class F_Roof_LittleBuilder : MonoBehaviour {
	public static int repairCount = 0;
	public static bool setBeamOnWall = false;
	public static int coverTimes = 0;
}
