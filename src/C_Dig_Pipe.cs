using UnityEngine;

/// <summary>
/// Shared flags that other scripts read and ResetStatic restores.
/// </summary>
public class C_Dig_Pipe : MonoBehaviour {
	public static int hitTimes = 0;
}
